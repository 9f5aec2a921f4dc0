/// <summary>
/// Two minigame inputs: rotating the padlock or skipping the minigame.
/// </summary>
public enum ButtonPadlockMinigameActionEnum {PadlockRotation, SkipMinigame};
