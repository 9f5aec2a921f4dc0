/// <summary>
/// Magic tree inputs: clicking the inner, middle or outer ring, or skipping.
/// </summary>
public enum MagicTreeActionEnum{ innerRingClick, middleRingClick, outerRingClick, SkipGame};
