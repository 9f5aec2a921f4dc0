/// <summary>
/// Serializable values an object can hold: empty, gold, silver or bronze.
/// </summary>
[System.Serializable]
public enum TokkensMinigameObjectValueEnum {Empty, Gold, Silver, Bronze}
