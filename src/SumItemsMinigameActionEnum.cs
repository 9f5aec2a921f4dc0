/// <summary>
/// Two actions for this minigame: an object click, or skipping it.
/// </summary>
public enum SumItemsMinigameActionEnum { ObjectClick, SkipMinigame }
