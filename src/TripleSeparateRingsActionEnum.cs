/// <summary>
/// One action for each of three rings, plus skipping the game.
/// </summary>
public enum TripleSeparateRingsActionEnum 
{
Ring1Action, Ring2Action, Ring3Action, SkipGame
}
