/// <summary>
/// Reconstruction inputs: take into hand, snap to or leave a place, click a position, skip.
/// </summary>
public enum ReconstructionActionEnum { TakeItemIntoHand, SnapToPlacePosition, LeavePlacePosition, ClickPosition,  SkipGame}
