/// <summary>
/// Match minigame inputs: clicking an object, or skipping the minigame.
/// </summary>
public enum MatchMinigameActionEnum { ObjectClick, SkipMinigame}
