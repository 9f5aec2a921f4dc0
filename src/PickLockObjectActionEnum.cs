/// <summary>
/// Pick lock inputs: clicking a cylinder, or skipping.
/// </summary>
public enum PickLockObjectActionEnum { CylinderClick, Skip}
