using UnityEngine;

/// <summary>
/// One alpha fade of the simple sequence minigame: the visual whose alpha follows the curve, and the
/// duration of the fade.
/// </summary>
public class SimpleSequenceMinigameAnimation
{
    private PlaneObjectVisual _planeObjectVisual;
    private AnimationCurve _alphaAnimationCurve;
    private float _time;
    private bool _doneFlag;
    public SimpleSequenceMinigameAnimation(PlaneObjectVisual visual, AnimationCurve curve, float time)
    {
        PlaneObjectVisual = visual;
        AlphaAnimationCurve = curve;
        Time = time;
    }
    public PlaneObjectVisual PlaneObjectVisual
    {
        get { return _planeObjectVisual; }
        set { _planeObjectVisual = value; }
    }
    public AnimationCurve AlphaAnimationCurve
    {
        get { return _alphaAnimationCurve; }
        set { _alphaAnimationCurve = value; }
    }
    public float Time
    {
        get { return _time; }
        // Negative durations are clamped to 0, which the logic treats as an instant fade.
        set { _time = Mathf.Max(0.0f, value); }
    }
    /// <summary>
    /// Set once the fade has reached the end of its curve.
    /// </summary>
    public bool DoneFlag
    {
        get { return _doneFlag; }
        set { _doneFlag = value; }
    }
}
