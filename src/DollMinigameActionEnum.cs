/// <summary>
/// Doll minigame inputs: start moving a part, or skip the game.
/// </summary>
public enum DollMinigameActionEnum {StartMovingPart, SkipGame};
