/// <summary>
/// Sound sequence minigame inputs: clicking a sequence segment, or skipping the minigame.
/// </summary>
public enum SoundSequenceMinigameActionEnum
{
	SequenceSegmentClick, SkipMinigame
}
