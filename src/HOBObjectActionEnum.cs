/// <summary>
/// HOB object actions, with a single value: collecting an item.
/// </summary>
public enum HOBObjectActionEnum { CollectItem};
