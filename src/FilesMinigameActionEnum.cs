/// <summary>
/// Files minigame inputs: clicking an object, or skipping the minigame.
/// </summary>
public enum FilesMinigameActionEnum { ObjectClick, SkipMinigame}
