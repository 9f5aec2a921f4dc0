/// <summary>
/// Two pick modes for sub-items: turned off, or chosen at random.
/// </summary>
public enum SubItemPickMode { Disabled, Random }
