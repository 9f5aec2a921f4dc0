/// <summary>
/// Rosette minigame inputs: rotating the rosette, or skipping the minigame.
/// </summary>
public enum RosetteMinigameActionEnum { RosetteRotation, SkipMinigame};
