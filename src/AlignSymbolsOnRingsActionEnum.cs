/// <summary>
/// Turn one of three rings clockwise or counterclockwise, or skip the game.
/// </summary>
public enum AlignSymbolsOnRingsActionEnum{ innerRingCW, innerRingCCW, middleRingCW, middleRingCCW, outerRingCW, outerRingCCW, SkipGame};
