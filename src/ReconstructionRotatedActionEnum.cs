/// <summary>
/// Reconstruction inputs, including entering or leaving unplaced objects and rotating either way.
/// </summary>
public enum ReconstructionRotatedActionEnum { TakeItemIntoHand, SnapToPlacePosition, LeavePlacePosition, ClickPosition, EnterUnplacedObject, LeaveUnplacedObject, RotateClockWise, RotateCounterClockWise, SkipGame}
