/// <summary>
/// Pipes minigame inputs: clicking an object, or skipping the minigame.
/// </summary>
public enum PipesMinigameActionEnum { ObjectClick, SkipMinigame}
