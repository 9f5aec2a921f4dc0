/// <summary>
/// Quarter-turn rotation states whose values equal their angle in degrees, from 0 to 270.
/// </summary>
public enum FourRotationStateEnum{ Rotation_0 = 0, Rotation_90 = 90, Rotation_180 = 180, Rotation_270 = 270}
