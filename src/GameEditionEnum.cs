/// <summary>
/// Game editions: standard is 1 and collectors is 2.
/// </summary>
public enum GameEditionEnum  { StandartEdition = 1, CollectorsEdition = 2}
