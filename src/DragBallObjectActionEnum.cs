/// <summary>
/// Ball object inputs: clicking the ball, or skipping.
/// </summary>
public enum DragBallObjectActionEnum {BallClick, Skip}
