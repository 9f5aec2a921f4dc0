/// <summary>
/// Item actions: collect, place, take into hand, and entering or leaving a silhouette.
/// </summary>
public enum FapObjectActionEnum { CollectItem, PlaceItem, TakeItemIntoHand, SilhouetteEnter, SilhouetteExit}
