/// <summary>
/// Simple sequence minigame inputs: clicking a sequence segment, or skipping the minigame.
/// </summary>
public enum SimpleSequenceMinigameActionEnum
{
	SequenceSegmentClick, SkipMinigame
}
