/// <summary>
/// PreHOB item actions: collect, place, take into hand, and silhouette enter or exit.
/// </summary>
public enum PreHOBObjectActionEnum { CollectItem, PlaceItem, TakeItemIntoHand, SilhouetteEnter, SilhouetteExit}
