/// <summary>
/// Inputs acting on one of four rings, plus skipping the game.
/// </summary>
public enum CenteredRingsActionEnum{ Ring1Action, Ring2Action, Ring3Action, Ring4Action, SkipGame};
