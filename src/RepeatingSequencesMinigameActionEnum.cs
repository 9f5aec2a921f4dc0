/// <summary>
/// Repeating sequences minigame inputs: clicking an object, or skipping the minigame.
/// </summary>
public enum RepeatingSequencesMinigameActionEnum
{
	ObjectClick, SkipMinigame
}
