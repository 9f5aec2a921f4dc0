/// <summary>
/// Clockwise and counterclockwise turns for rings A, B and C, plus skipping.
/// </summary>
public enum TripleRingActionEnum 
{
RingAClockWise, RingACounterClockWise, RingBClockWise, 
RingBCounterClockWise, RingCClockWise, RingCCounterClockWise, SkipGame
}
