/// <summary>
/// Sequence-with-mix minigame inputs: clicking a sequence segment, or skipping the minigame.
/// </summary>
public enum SimpleSeqWithMixMinigameActionEnum
{
	SequenceSegmentClick, SkipMinigame
}
