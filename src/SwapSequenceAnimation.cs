/*
 * Holds the data for one animated swap of two stones: their static and moving visuals, both start
 * coordinates, a duration and a completion flag. The class has no behaviour of its own; code that
 * drives it reads these properties and sets DoneFlag.
 */
using UnityEngine;

public class SwapSequenceAnimation
{
    private PlaneObjectVisual _planeObjectVisual1;
    private PlaneObjectVisual _planeObjectVisual1_M;
    private PlaneObjectVisual _planeObjectVisual2;
    private PlaneObjectVisual _planeObjectVisual2_M;
    private Vector2 _object1StartCoord;
    private Vector2 _object2StartCoord;
    private float _time;
    /// <summary>
    /// Starts false. Nothing in this class sets it again.
    /// </summary>
    private bool _doneFlag = false;

    /// <summary>
    /// Assigns through the property setters, so a negative time is already clamped here.
    /// </summary>
    public SwapSequenceAnimation(PlaneObjectVisual visualObject1, PlaneObjectVisual visualObject1_M, PlaneObjectVisual visualObject2, PlaneObjectVisual visualObject2_M, Vector2 object1StartCoord, Vector2 object2StartCoord, float time)
    {
        PlaneObjectVisual1 = visualObject1;
        PlaneObjectVisual1_M = visualObject1_M;
        PlaneObjectVisual2 = visualObject2;
        PlaneObjectVisual2_M = visualObject2_M;
        Object1StartCoord = object1StartCoord;
        Object2StartCoord = object2StartCoord;
        Time = time;
    }

    public PlaneObjectVisual PlaneObjectVisual1 { get => _planeObjectVisual1; set => _planeObjectVisual1 = value; }
    public PlaneObjectVisual PlaneObjectVisual1_M { get => _planeObjectVisual1_M; set => _planeObjectVisual1_M = value; }
    public PlaneObjectVisual PlaneObjectVisual2 { get => _planeObjectVisual2; set => _planeObjectVisual2 = value; }
    public PlaneObjectVisual PlaneObjectVisual2_M { get => _planeObjectVisual2_M; set => _planeObjectVisual2_M = value; }
    public Vector2 Object2StartCoord { get => _object2StartCoord; set => _object2StartCoord = value; }
    public Vector2 Object1StartCoord { get => _object1StartCoord; set => _object1StartCoord = value; }
    public bool DoneFlag { get => _doneFlag; set => _doneFlag = value; }
    /// <summary>
    /// Negative values are stored as 0.
    /// </summary>
    public float Time { get => _time; set => _time = Mathf.Max(0, value); }
}
