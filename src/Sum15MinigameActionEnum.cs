/// <summary>
/// Two actions for this minigame: an object click, or skipping it.
/// </summary>
public enum Sum15MinigameActionEnum { ObjectClick, SkipMinigame }
