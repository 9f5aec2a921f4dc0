using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> Logic class for the SimpleSequenceMinigameComponent class. </summary>
public class SimpleSequenceMinigameComponentLogic : BaseMinigameComponentLogic {
    ///<summary>ID of audio item, to be played when the sequence is broken</summary>
    [SerializeField] private string _overloadAudioItem;
    ///<summary>ID of audio item, to be played when a segment is switched on</summary>
    [SerializeField] private string _switchAudioItem;
    ///<summary>Plane Object who is showing the overload. It must be same the visual component of which object is in the overload list.</summary>
    [SerializeField] private PlaneObjectVisual _overloadPlaneObject;
    /// <summary>
    /// List of items, at the start of the game
    /// </summary>
    [SerializeField] private List<SimpleSequenceMinigameDescriptor> _startingState = new List<SimpleSequenceMinigameDescriptor>();
    /// <summary>
    /// These animation curves and durations shows about the alphas of the buttons
    /// </summary>
    [SerializeField] private AnimationCurve _buttonAlphaAnimationTurningOn = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
    [SerializeField] private AnimationCurve _buttonAlphaAnimationTurningOff = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 0.0f);
    [SerializeField] private float _buttonAnimationDuration = 0.25f;
    /// <summary>
    /// These animation curves and durations shows about the alphas of the controll items
    /// </summary>
    [SerializeField] private AnimationCurve _buttonControllAlphaAnimationTurningOn = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
    [SerializeField] private AnimationCurve _buttonControllAlphaAnimationTurningOff = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 0.0f);
    [SerializeField] private float _buttonControllAnimationDuration = 0.25f;
    /// <summary>
    /// Animation curve and duration for the animation of the overload indicator
    /// </summary>
    [SerializeField] private AnimationCurve _overloadAlphaAnimation = new AnimationCurve(new Keyframe(0.0f, 0.0f),
                                                                                         new Keyframe(0.5f, 1.0f),
                                                                                         new Keyframe(1.0f, 0.0f));
    [SerializeField] private float _overloadAnimationDuration = 0.25f;
    /// <summary> Default constructor. </summary>
    public SimpleSequenceMinigameComponentLogic() { }
    /// <summary> Getter and setter for SwitchAudioItem</summary>
    public string SwitchAudioItem {
        get { return _switchAudioItem; }
        set { _switchAudioItem = value; }
    }
    /// <summary> Getter and setter for OverLoadAudioItem</summary>
    public string OverLoadAudioItem {
        get
        { return _overloadAudioItem; }
        set
        { _overloadAudioItem = value; }
    }
    /// <summary>
    /// List of items, at the start of the game
    /// </summary>
    public List<SimpleSequenceMinigameDescriptor> StartingState
    {
        get
        {
            if (_startingState == null)
            {
                _startingState = new List<SimpleSequenceMinigameDescriptor>();
            }
            return _startingState;
        }
        private set
        { _startingState = value; }
    }
    /// <summary>
    /// These animation curves and durations shows about the alphas of the buttons
    /// </summary>
    public AnimationCurve ButtonAlphaAnimationTurningOn
    {
        get { return _buttonAlphaAnimationTurningOn; }
        set { _buttonAlphaAnimationTurningOn = value; }
    }
    public AnimationCurve ButtonAlphaAnimationTurningOff
    {
        get { return _buttonAlphaAnimationTurningOff; }
        set { _buttonAlphaAnimationTurningOff = value; }
    }
    public float ButtonControllAnimationDuration
    {
        get { return _buttonControllAnimationDuration; }
        set { _buttonControllAnimationDuration = Mathf.Max(0.0f, value); }
    }
    /// <summary>
    /// These animation curves and durations shows about the alphas of the controll items
    /// </summary>
    public AnimationCurve ButtonControllAlphaAnimationTurningOn
    {
        get { return _buttonControllAlphaAnimationTurningOn; }
        set { _buttonControllAlphaAnimationTurningOn = value; }
    }
    public AnimationCurve ButtonControllAlphaAnimationTurningOff
    {
        get { return _buttonControllAlphaAnimationTurningOff; }
        set { _buttonControllAlphaAnimationTurningOff = value; }
    }
    public float ButtonAnimationDuration
    {
        get { return _buttonAnimationDuration; }
        set { _buttonAnimationDuration = Mathf.Max(0.0f, value); }
    }
    /// <summary>
    /// Animation curve and duration for the animation of the overload indicator
    /// </summary>
    public float OverloadAnimationDuration
    {
        get { return _overloadAnimationDuration; }
        set { _overloadAnimationDuration = value; }
    }
    public AnimationCurve OverloadAlphaAnimation
    {
        get { return _overloadAlphaAnimation; }
        set { _overloadAlphaAnimation = value; }
    }
    /// <summary>
    /// Plane Object who is showing the overload. It must be same the visual component of which object is in /// the OverloadList.
    /// </summary>
    public PlaneObjectVisual OverloadPlaneObject
    {
        get { return _overloadPlaneObject; }
        set { _overloadPlaneObject = value; }
    }
    /// <summary> List of items, in which state the puzzle state is now</summary>
    private List<SimpleSequenceMinigameDescriptor> _currentState;
    /// <summary> List of items, in which state the puzzle state is now</summary>
    public List<SimpleSequenceMinigameDescriptor> CurrentState
    {
        get
        {
            if (_currentState == null)
            {
                _currentState = new List<SimpleSequenceMinigameDescriptor>();
            }
            return _currentState;
        }
        private set
        { _currentState = value; }
    }
    /// <summary> List of animations, which have to be made</summary>
    private List<SimpleSequenceMinigameAnimation> _simpleSequenceAnimations = new List<SimpleSequenceMinigameAnimation>();
    /// <summary> List of animations, which have to be made</summary>
    public List<SimpleSequenceMinigameAnimation> SimpleSequenceAnimations
    {
        get
        {
            if (_simpleSequenceAnimations == null)
            {
                _simpleSequenceAnimations = new List<SimpleSequenceMinigameAnimation>();
            }
            return _simpleSequenceAnimations;
        }
        private set
        { _simpleSequenceAnimations = value; }
    }
    /// <summary>
    /// Measures the elapsed time
    /// </summary>
    private float _elapsedTime = 0.0f;
    /// <summary>
    /// Measures the elapsed time
    /// </summary>
    public float ElapsedTime
    {
        get { return _elapsedTime; }
        private set { _elapsedTime = value; }
    }
    /// <summary>
    /// Variable to block input during animation
    /// </summary>
    private bool _animationsAreMoving = false;
    /// <summary>
    /// Variable to block input during animation
    /// </summary>
    public bool AnimationsAreMoving
    {
        get { return _animationsAreMoving; }
        private set { _animationsAreMoving = value; }
    }
    /// <summary>
    /// Reference to the PlaneObjectVisual, which has to animated when we try to push an item out of order.
    /// </summary>
    private PlaneObjectVisual _overloadPlaneObjectFromScene = null;
    /// <summary>
    /// Reference to the PlaneObjectVisual, which has to animated when we try to push an item out of order.
    /// </summary>
    public PlaneObjectVisual OverloadPlaneObjectFromScene
    {
        get { return _overloadPlaneObjectFromScene; }
        private set { _overloadPlaneObjectFromScene = value; }
    }
    private int _sequenceCounter = 0;
    public int SequenceCounter
    {
        get { return _sequenceCounter; }
        private set { _sequenceCounter = value; }
    }
    /// <summary> Additional start steps, after the CustomOnStart of the substance. </summary>  
    public override void Start() {
        base.Start();
        StartNewMinigameGame();
    }
    /// <summary> Additional update steps, after the CustomDoUpdate of the substance. </summary> 
    public override void Update() {
        base.Update();
        // Animation time only advances while a sequence of fades is running; outside of that the
        // frame does nothing beyond the base update.
        if (!AnimationsAreMoving)
            return;
        // All queued animations share one clock, so each one's phase is ElapsedTime divided by its
        // own Time. With a 0.25 duration, 0.1 seconds elapsed gives phase 0.4.
        ElapsedTime += Time.deltaTime;
        // animating
        for (int i = 0; i < SimpleSequenceAnimations.Count; i++) {
            if (SimpleSequenceAnimations[i] == null)
                continue;
            if (SimpleSequenceAnimations[i].DoneFlag)
                continue;
            float animationPhase = 0.0f;
            // avoid divide by zero, on times 
            if (SimpleSequenceAnimations[i].Time == 0.0f) {
                animationPhase = 1.0f;
            } else {
                animationPhase = Mathf.Clamp01(ElapsedTime / SimpleSequenceAnimations[i].Time);
            }
            MovingAlg(SimpleSequenceAnimations[i].PlaneObjectVisual,
                      SimpleSequenceAnimations[i].AlphaAnimationCurve,
                      animationPhase);
            // Clamp01 makes the phase land exactly on 1.0 once elapsed time passes the duration,
            // so this exact comparison does mark the end.
            if (animationPhase == 1.0f) {
                SimpleSequenceAnimations[i].DoneFlag = true;
            }
        }
        // Input stays blocked until the slowest animation ends. The list is then cleared and the
        // end condition is checked, so a win is only judged after the fades finish.
        if (AllAlphaAnimationsDone()) {
            MovementFinished();
        }
    }
    #region framework implemented methods
    /// <summary> Validator method to check the each become descriptor, before we start or reset the puzzle. </summary> 
    private bool ValidSequenceDescriptor(SimpleSequenceMinigameDescriptor desc) {
        // A descriptor needs an ID, a button and a controll object. Without any of these it is
        // dropped from the current state and cannot be pressed.
        if (desc == null) {
            return false;
        }
        if (string.IsNullOrEmpty(desc.ID)) {
            Debug.LogWarning("SimpleSequenceMinigameDescriptor missing ID");
            return false;
        }
        if (desc.ButtonObject == null) {
            Debug.LogWarning("SimpleSequenceMinigameDescriptor ButtonObject is null!");
            return false;
        }
        if (desc.ControllObject == null) {
            Debug.LogWarning("SimpleSequenceMinigameDescriptor ControllObject is null!");
            return false;
        }
        return true;
    }
    /// <summary> Checks for the animations, wether all of them are reached the end. </summary> 
    private bool AllAlphaAnimationsDone() {
        // Null entries count as done, so they can never hold the animation phase open forever.
        foreach (var animation in SimpleSequenceAnimations) {
            if (animation == null) {
                continue;
            }
            if (!animation.DoneFlag) {
                return false;
            }
        }
        return true;
    }
    #endregion
    #region overriden methods
    ///<summary> Clean up, setup and start up a new minigame game, called from start normally.</summary>
    public override void StartNewMinigameGame() {
        base.StartNewMinigameGame();
        // starting condition
        bool hasValidStartingState = false;
        // One valid descriptor is enough to pass this check. Invalid ones are still skipped one by
        // one in AddToCurrent.
        foreach (SimpleSequenceMinigameDescriptor item in StartingState) {
            if (ValidSequenceDescriptor(item)) {
                hasValidStartingState = true;
                break;
            }
        }
        if (!hasValidStartingState) {
            Debug.LogError("ButtonPadlockMinigame needs at least one valid descriptor!");
        }
        // check for overload plane object
        if (OverloadPlaneObject == null) {
            Debug.LogWarning("Overload PlaneObject cannto be null!");
        } else {
            BaseArchitectureComponent overloadComponent;
            // The serialized reference is swapped for the instance the ComponentManager finds by
            // ID. Without it the overload indicator is simply never animated, because
            // AddToMovement ignores null.
            if (!ComponentManager.RetrieveAnyObject(OverloadPlaneObject.ArchitectureComponentID, out overloadComponent)) {
                Debug.LogWarning("OverloadPlaneObject is not part of the scene! " + OverloadPlaneObject.ArchitectureComponentID);
            } else {
                PlaneObjectVisual visualItem = overloadComponent as PlaneObjectVisual;
                if (visualItem == null) {
                    Debug.LogWarning("OverloadPlaneObject cannot change alpha!");
                } else {
                    OverloadPlaneObjectFromScene = visualItem;
                }
            }
        }
        // fades still running from the last game would overwrite the reset alphas
        AnimationsAreMoving = false;
        SimpleSequenceAnimations.Clear();
        // create a copy from starting state
        SequenceCounter = 0;
        CopyStartingStateToCurrentState();
    }
    /// <summary> Ads a new puzzle peace to the current state list.</summary>
    private void AddToCurrent(SimpleSequenceMinigameDescriptor desc) {
        if (!ValidSequenceDescriptor(desc)) {
            Debug.LogWarning("Skipping SimpleSequenceMinigameDescriptor because its not valid!");
            return;
        }
        // A fresh copy keeps StartingState untouched, so a reset always begins with every segment
        // off, whatever ActiveValue was serialized.
        SimpleSequenceMinigameDescriptor newDescriptor = new SimpleSequenceMinigameDescriptor();
        newDescriptor.ID = desc.ID;
        newDescriptor.ActiveValue = false;
        newDescriptor.SequenceOrder = desc.SequenceOrder;
        // fetch the components from the scene and put them on in the list
        BaseArchitectureComponent sceneComponent;
        // A descriptor whose button or controll object is missing from the scene, or is not a
        // PlaneObjectVisual, is left out entirely. Its SequenceOrder then becomes unreachable.
        if (!ComponentManager.RetrieveAnyObject(desc.ButtonObject.ArchitectureComponentID, out sceneComponent)) {
            Debug.Log("ButtonObject decribed in descriptor is not part of the scene! " + desc.ButtonObject.ArchitectureComponentID);
            return;
        }
        PlaneObjectVisual visualItem = sceneComponent as PlaneObjectVisual;
        if (visualItem == null) {
            Debug.Log("ButtonObject described in descriptor cannot change alpha!");
            return;
        }
        newDescriptor.ButtonObject = visualItem;

        if (!ComponentManager.RetrieveAnyObject(desc.ControllObject.ArchitectureComponentID, out sceneComponent)) {
            Debug.Log("ControllObject decribed in descriptor is not part of the scene! " + desc.ControllObject.ArchitectureComponentID);
            return;
        }
        visualItem = sceneComponent as PlaneObjectVisual;
        if (visualItem == null) {
            Debug.Log("ControllObject described in descriptor cannot change alpha!");
            return;
        }
        newDescriptor.ControllObject = visualItem;
        // add to the current collection
        CurrentState.Add(newDescriptor);
    }
    /// <summary> Makes a copy from the starting state, and put it into the current state list.</summary>
    private void CopyStartingStateToCurrentState() {
        CurrentState.Clear();
        for (int i = 0; i < StartingState.Count; i++) {
            AddToCurrent(StartingState[i]);
        }
        // Alphas are set to each curve's end value, which is the off end since ActiveValue is
        // false. The overload indicator is set to its start value. Without this, the first fade-in
        // would start from whatever alpha the scene had.
        InitMatchAlphasOnAll();
    }
    /// <summary>
    /// Matches all alphas on stringting position. So without this our minigame would not work at the first time because alpha is not correct.
    /// </summary>
    private void InitMatchAlphasOnAll() {
        if (OverloadPlaneObjectFromScene != null) {
            OverloadPlaneObjectFromScene.PlaneObjectAlpha = OverloadAlphaAnimation.Evaluate(0.0f);
        }
        foreach (SimpleSequenceMinigameDescriptor item in CurrentState) {
            item.ButtonObject.PlaneObjectAlpha = item.ActiveValue ? ButtonAlphaAnimationTurningOn.Evaluate(1.0f) : ButtonAlphaAnimationTurningOff.Evaluate(1.0f);
            item.ControllObject.PlaneObjectAlpha = item.ActiveValue ? ButtonControllAlphaAnimationTurningOn.Evaluate(1.0f) : ButtonControllAlphaAnimationTurningOff.Evaluate(1.0f);
        }
    }
    /// <summary> Checking this condition means that, the game is ended. This method is used in the CheckForEndgame.</summary>
    public override bool EndingCondition() {
        // With an empty current state this returns true, so the game counts as solved right away.
        return EverythingPlacedRight();
    }
    ///<summary> Checks whether Everything is placed right.</summary>
    private bool EverythingPlacedRight() {
        for (int i = 0; i < CurrentState.Count; i++) {
            if (!CurrentState[i].ActiveValue) {
                return false;
            }
        }
        return true;
    }
    /// <summary> Shutting down the flags after a movement.</summary>
    private void MovementFinished() {
        AnimationsAreMoving = false;
        // Clearing here keeps finished animations from the previous press from being replayed when
        // the next press queues new ones.
        SimpleSequenceAnimations.Clear();
        CheckForEndgame();
    }
    /// <summary>
    /// Does one step in slot animation
    /// </summary>
    private void MovingAlg(PlaneObjectVisual visual, AnimationCurve alphaCurve, float animationPhase) {
        if (visual == null) {
            return;
        }
        if (alphaCurve == null) {
            return;
        }
        visual.PlaneObjectAlpha = alphaCurve.Evaluate(animationPhase);
    }
    /// <summary> Adding an animation to a list. If the time
    /// to reach the target zero, it will be set the alpha immediately. </summary> 
    private void AddToMovement(PlaneObjectVisual animatedObject, AnimationCurve alphaCurve, float time) {
        // checks
        if (animatedObject == null) {
            return;
        }
        // calculation
        if (time > 0.0f) {
            SimpleSequenceAnimations.Add(new SimpleSequenceMinigameAnimation(animatedObject, alphaCurve, time));
        } else {
            MovingAlg(animatedObject, alphaCurve, 1.0f);
        }
    }
    private void StartMovement() {
        // we start the animations
        if (SimpleSequenceAnimations.Count <= 0) {
            MovementFinished();
            return;
        }
        ElapsedTime = 0.0f;
        AnimationsAreMoving = true;
    }
    /// <summary>
    /// Buttons are matched by scene component ID. If two descriptors share a button, only the first
    /// one is ever found.
    /// </summary>
    private SimpleSequenceMinigameDescriptor FindDescriptorByButtonID(string id) {
        foreach (var item in CurrentState) {
            if (item.ButtonObject.ArchitectureComponentID.Equals(id))
                return item;
        }
        return null;
    }
    private void ResetSequence() {
        // animate overload indicator
        AddToMovement(OverloadPlaneObjectFromScene, OverloadAlphaAnimation, OverloadAnimationDuration);
        // reposition active slots
        foreach (var item in CurrentState) {
            if (!item.ActiveValue)
                continue;
            AddToMovement(item.ButtonObject, ButtonAlphaAnimationTurningOff, ButtonAnimationDuration);
            AddToMovement(item.ControllObject, ButtonControllAlphaAnimationTurningOff, ButtonControllAnimationDuration);
            // State is switched off immediately while the fade-out plays. Input stays blocked by
            // AnimationsAreMoving until the fade finishes.
            item.ActiveValue = false;
        }
        AudioManager.PlaySound(OverLoadAudioItem);
        SequenceCounter = 0;
        StartMovement();
    }
    private void TurnOnSegment(SimpleSequenceMinigameDescriptor desc) {
        if (desc == null)
            return;
        AddToMovement(desc.ButtonObject, ButtonAlphaAnimationTurningOn, ButtonAnimationDuration);
        AddToMovement(desc.ControllObject, ButtonControllAlphaAnimationTurningOn, ButtonControllAnimationDuration);
        AudioManager.PlaySound(SwitchAudioItem);
        desc.ActiveValue = true;
        // The counter is the SequenceOrder expected next. Orders must therefore run 0, 1, 2 and so
        // on without gaps. A gap leaves the later segments unreachable, since every other press
        // resets.
        SequenceCounter++;
        StartMovement();
    }
    #endregion
    public void SequenceSegmentAction(string componentID) {
        // Presses during any fade are ignored rather than queued.
        if (AnimationsAreMoving)
            return;
        SimpleSequenceMinigameDescriptor desc = FindDescriptorByButtonID(componentID);
        if (desc == null)
            return;
        // Pressing a segment that is already on is ignored and does not count as a wrong press.
        if (desc.ActiveValue)
            return;
        // reset
        if (desc.SequenceOrder == SequenceCounter) {
            TurnOnSegment(desc);
        } else {
            ResetSequence();
        }
    }
}
