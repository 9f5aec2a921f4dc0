/*
 * Plain data holder for one animation entry covering two objects and their counterparts, with the
 * start coordinates of the first two, a duration and a completion flag. The constructor assigns
 * every argument through the properties, so the Time setter's clamp also applies at construction.
 */
using UnityEngine;

public class Sum15MinigameAnimation
{
    private PlaneObjectVisual _planeObjectVisual1;
    /// <summary>
    /// The _M objects are stored separately from the plain ones and get no start coordinate of
    /// their own.
    /// </summary>
    private PlaneObjectVisual _planeObjectVisual1_M;
    private PlaneObjectVisual _planeObjectVisual2;
    private PlaneObjectVisual _planeObjectVisual2_M;
    private Vector2 _object1StartCoord;
    private Vector2 _object2StartCoord;
    private float _time;
    /// <summary>
    /// Starts false, and nothing in this class sets it, so the code that owns the entry marks it as
    /// done.
    /// </summary>
    private bool _doneFlag;
    public Sum15MinigameAnimation(PlaneObjectVisual visualObject1,
                                  PlaneObjectVisual visualObject1_M,
                                  PlaneObjectVisual visualObject2, 
                                  PlaneObjectVisual visualObject2_M,
                                  Vector2 object1StartCoord,
                                  Vector2 object2StartCoord,
                                  float time)
    {
        PlaneObjectVisual1 = visualObject1;
        PlaneObjectVisual1_M = visualObject1_M;
        PlaneObjectVisual2 = visualObject2;
        PlaneObjectVisual2_M = visualObject2_M;
        Object1StartCoord = object1StartCoord;
        Object2StartCoord = object2StartCoord;
        Time = time;
    }
    public PlaneObjectVisual PlaneObjectVisual1
    {
        get { return _planeObjectVisual1; }
        set { _planeObjectVisual1 = value; }
    }
    public PlaneObjectVisual PlaneObjectVisual1_M
    {
        get { return _planeObjectVisual1_M; }
        set { _planeObjectVisual1_M = value; }
    }
    public PlaneObjectVisual PlaneObjectVisual2
    {
        get { return _planeObjectVisual2; }
        set { _planeObjectVisual2 = value; }
    }
    public PlaneObjectVisual PlaneObjectVisual2_M
    {
        get { return _planeObjectVisual2_M; }
        set { _planeObjectVisual2_M = value; }
    }
    
    public Vector2 Object2StartCoord
    {
        get { return _object2StartCoord; }
        set { _object2StartCoord = value; }
    }
    public Vector2 Object1StartCoord
    {
        get { return _object1StartCoord; }
        set { _object1StartCoord = value; }
    }
    public bool DoneFlag
    {
        get { return _doneFlag; }
        set { _doneFlag = value; }
    }
    /// <summary>
    /// Negative input is stored as 0, so -0.5 becomes 0.0, which makes zero the lowest duration a
    /// reader can see.
    /// </summary>
    public float Time
    {
        get { return _time; }
        set { _time = Mathf.Max(0.0f, value); }
    }
}
