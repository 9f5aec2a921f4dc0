/// <summary>
/// Lock-release-on-sum inputs: clicking a switch, or skipping.
/// </summary>
public enum LockReleaseOnSumObjectActionEnum {SwitchClick, Skip}
