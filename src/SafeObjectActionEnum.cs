/// <summary>
/// Safe inputs: clicking the handle, or skipping.
/// </summary>
public enum SafeObjectActionEnum { HandleClick, Skip}
