/// <summary>
/// Two actions for this animation: an object click, or skipping it.
/// </summary>
public enum SwapSequenceAnimationActionEnum { ObjectClick, SkipMinigame }
