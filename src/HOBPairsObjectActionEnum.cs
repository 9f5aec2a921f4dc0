/// <summary>
/// Pairs HOB actions: collecting an item, hint, and all pairs collected.
/// </summary>
public enum HOBPairsObjectActionEnum { CollectItem, Hint, AllPairsCollected};
