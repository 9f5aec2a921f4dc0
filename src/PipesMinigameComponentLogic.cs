/*
 * Runs a pipe-turning puzzle. Clicking a pipe turns its scene object by RotationValue degrees,
 * eased through AnimationCurve, and the puzzle is solved when every pipe marked CheckFinalRotation
 * sits at its FinalRotation; straight pipes are also accepted half a turn off.
 * StartNewMinigameGame validates StartingState and builds CurrentState copies bound to scene
 * objects. ObjectClickAction finds a copy by component ID, queues or applies the turn through
 * AddToMovement, and calls StartMovement. Update advances queued turns from one shared
 * ElapsedTime, and MovementFinished clears them and calls CheckForEndgame; clicks are dropped
 * while PipesAreMoving is true.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// Inspector entry for one pipe. In StartingState, VisualObject is read only for its
/// ArchitectureComponentID; in CurrentState copies it holds the scene object.
/// </summary>
[Serializable]
public class PipesMinigameDescriptor
{
    [SerializeField]
    private string _id;
    public string ID
    {
        get { return _id; }
        set { _id = value; }
    }

    [SerializeField]
    private PlaneObjectVisual _visualObject;
    public PlaneObjectVisual VisualObject
    {
        get { return _visualObject; }
        set { _visualObject = value; }
    }

    [SerializeField]
    private bool _checkFinalRotation;
    public bool CheckFinalRotation
    {
        get { return _checkFinalRotation; }
        set { _checkFinalRotation = value; }
    }

    /// <summary>
    /// EndingCondition compares this with exact float equality, so only angles that repeated
    /// RotationValue steps actually reach from the pipe's start can match.
    /// </summary>
    [SerializeField]
    private float _finalRotation;
    public float FinalRotation
    {
        get { return _finalRotation; }
        set { _finalRotation = value; }
    }

    /// <summary>
    /// Marks a pipe that looks the same after a half turn; EndingCondition then also accepts
    /// FinalRotation plus or minus 180.
    /// </summary>
    [SerializeField]
    private bool _isStraightPipe;
    public bool IsStraightPipe
    {
        get { return _isStraightPipe; }
        set { _isStraightPipe = value; }
    }
}

/// <summary>
/// One queued turn from StartRotation to EndRotation, both captured when it is queued; Update sets
/// DoneFlag once its phase reaches 1.
/// </summary>
public class PipesMinigamePipeAnimation
{
    private PlaneObjectVisual _planeObjectVisual;
    public PlaneObjectVisual PlaneObjectVisual
    {
        get { return _planeObjectVisual; }
        set { _planeObjectVisual = value; }
    }

    private float _startRotation;
    public float StartRotation
    {
        get { return _startRotation; }
        set { _startRotation = value; }
    }

    private float _endRotation;
    public float EndRotation
    {
        get { return _endRotation; }
        set { _endRotation = value; }
    }

    private float _time;
    public float Time
    {
        get { return _time; }
        // A negative duration is clamped to 0, which Update treats as finishing at once.
        set { _time = Mathf.Max(0f, value); }
    }

    /// <summary>
    /// Vlajka ktera oznacuje ze animace je dokoncena.
    /// </summary>
    bool _doneFlag;
    public bool DoneFlag
    {
        get { return _doneFlag; }
        set { _doneFlag = value; }
    }

    public PipesMinigamePipeAnimation(PlaneObjectVisual visualObject, 
                                                       float startRotation, 
                                                       float endRotation, 
                                                       float time)
    {
        PlaneObjectVisual = visualObject;
        StartRotation = startRotation;
        EndRotation = endRotation;
        Time = time;
    }
}

public class PipesMinigameComponentLogic : BaseMinigameComponentLogic
{
    [SerializeField]
    private List<PipesMinigameDescriptor> _startingState = new List<PipesMinigameDescriptor>();
    [SerializeField]
    private string _moveStoneSound;
    public string MoveStoneSound
    {
        get { return _moveStoneSound; }
        set { _moveStoneSound = value; }
    }

    [SerializeField]
    private string _turnSoundItem;
    public string TurnSoundItem
    {
        get { return _turnSoundItem; }
        set { _turnSoundItem = value; }
    }

    /// <summary>
    /// Copies of StartingState bound to scene objects; clicks and the end check read only this
    /// list.
    /// </summary>
    private List<PipesMinigameDescriptor> _currentState = new List<PipesMinigameDescriptor>();
    public List<PipesMinigameDescriptor> StartingState
    {
        get
        {
            if (_startingState == null)
                _startingState = new List<PipesMinigameDescriptor>();
            return _startingState;
        }
        private set { _startingState = value; }
    }
    public List<PipesMinigameDescriptor> CurrentState
    {
        get
        {
            if (_currentState == null)
                _currentState = new List<PipesMinigameDescriptor>();
            return _currentState;
        }
        private set { _currentState = value; }
    }

    [SerializeField]
    private float _animationTime = 1f;
    public float AnimationTime
    {
        get { return _animationTime; }
        set { _animationTime = Mathf.Max(0f, value); }
    }

    /// <summary>
    /// Maps the linear phase to the blend factor; Mathf.Lerp clamps its factor to the range 0 to 1,
    /// so curve values outside that range do not overshoot the turn.
    /// </summary>
    [SerializeField]
    private AnimationCurve _animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public AnimationCurve AnimationCurve
    {
        get { return _animationCurve; }
        set { _animationCurve = value; }
    }

    /// <summary>
    /// Degrees added per click; the sign sets the direction.
    /// </summary>
    [SerializeField]
    private float _rotationValue = 45f;
    public float RotationValue
    {
        get { return _rotationValue; }
        set { _rotationValue = value; }
    }

    private List<PipesMinigamePipeAnimation> _pipeAnimations = new List<PipesMinigamePipeAnimation>();
    public List<PipesMinigamePipeAnimation> PipeAnimations
    {
        get
        {
            if (_pipeAnimations == null)
                _pipeAnimations = new List<PipesMinigamePipeAnimation>();
            return _pipeAnimations;
        }
        private set { _pipeAnimations = value; }
    }

    /// <summary>
    /// Seconds since StartMovement last reset it; every turn in a move measures its phase from this
    /// clock.
    /// </summary>
    private float _elapsedTime;

    public float ElapsedTime
    {
        get { return _elapsedTime; }
        private set { _elapsedTime = value; }
    }

    /// <summary>
    /// True from StartMovement until MovementFinished; while it is set, ObjectClickAction ignores
    /// clicks.
    /// </summary>
    private bool _pipesAreMoving;

    public bool PipesAreMoving
    {
        get { return _pipesAreMoving; }
        private set { _pipesAreMoving = value; }
    }

    public override void Start()
    {
        base.Start();
        StartNewMinigameGame();
    }

    public override void Update()
    {
        base.Update();

        if (PipesAreMoving == false)
            return;

        ElapsedTime += Time.deltaTime;

        for (int i = 0; i < PipeAnimations.Count; i++)
        {
            if (PipeAnimations[i] == null)
                continue;

            if (PipeAnimations[i].DoneFlag == true)
                continue;


            // For example, with Time 1 and ElapsedTime 0.25 the phase is 0.25, and a linear curve
            // puts a 90-to-135 turn at 101.25.
            float animationPhase = 0f;
            if (PipeAnimations[i].Time == 0f)
                animationPhase = 1f;
            else
                animationPhase = Mathf.Clamp01(ElapsedTime / PipeAnimations[i].Time);

            MovingAlg(PipeAnimations[i].PlaneObjectVisual, 
                                    PipeAnimations[i].StartRotation, 
                                    PipeAnimations[i].EndRotation, 
                                    animationPhase);

            // The exact comparison works because Clamp01 returns 1 once ElapsedTime reaches Time.
            if (animationPhase == 1f)
                PipeAnimations[i].DoneFlag = true;
        }

        if (AllPipeAnimationsDone())
        {
            MovementFinished();

        }
            
    }

//-----------------------------------------------

    private bool ValidDescriptor(PipesMinigameDescriptor desc)
    {
        if (desc == null)
            return false;
        // A valid descriptor needs an ID and a VisualObject; a null descriptor fails without a
        // warning.
        if (string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogWarning("PipesMinigameDescriptor missing ID");
            return false;
        }
        if (desc.VisualObject == null)
        {
            Debug.LogWarning("PipesMinigameDescriptor missing VisualObject");
            return false;
        }
        return true;
    }

    private bool CorrectStartingState()
    {
        // Any invalid entry fails the whole start. Having no pipe marked CheckFinalRotation only
        // logs a warning, and EndingCondition then always returns true.
        int countChecks = 0;
        foreach (var item in StartingState)
        {
            if (ValidDescriptor(item) == false)
                return false;
            if (item.CheckFinalRotation)
                countChecks++;
        }
        if (countChecks < 1)
            Debug.LogWarning("Pipes minigame  must have at least one pipe as solution!");

        return true;

    }

    public override bool EndingCondition()
    {
        foreach (PipesMinigameDescriptor item in CurrentState)
        {
            // Pipes that are not marked for checking, or whose scene lookup gave null, are
            // ignored.
            if (!item.CheckFinalRotation) continue;
            if (item.VisualObject == null) continue;

            // For a straight pipe, FinalRotation 90 accepts 90 or 270, and FinalRotation 0 accepts
            // 180 or -180. Rotations are only folded into the open range -360 to 360, so -90 and
            // 270 still count as different angles.
            if (item.VisualObject.LayeComponentRotation != item.FinalRotation ) 
            {
                if (item.IsStraightPipe) 
                {
                    if(item.VisualObject.LayeComponentRotation - 180f == item.FinalRotation 
                        || item.VisualObject.LayeComponentRotation +180f == item.FinalRotation)
                    {
                        continue;
                    }
                    return false;
                }

                return false;
            } 
            
        }
        return true;
    }

    private bool AllPipeAnimationsDone()
    {
        foreach (var item in PipeAnimations)
        {
            // Null entries are skipped, so an empty or all-null queue counts as finished.
            if (item == null)
                continue;
            if (item.DoneFlag == false)
                return false;
        }
        return true;
    }

    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();
        // On a failed check CurrentState keeps its previous contents.
        if (CorrectStartingState() == false)
        {
            Debug.LogError("Pipes Minigame Starting state is not correct.");
            return;
        }
        CopyStartingStateToCurrentState();
    }

    private void CopyStartingStateToCurrentState()
    {
        CurrentState.Clear();
        foreach (PipesMinigameDescriptor item in StartingState)
        {
            if (ValidDescriptor(item) == false)
            {
                Debug.LogWarning("Skipping TokkensDescriptor because its not valid!");
                return;
            }
            PipesMinigameDescriptor copy = new PipesMinigameDescriptor();

            copy.ID = item.ID;
            copy.CheckFinalRotation = item.CheckFinalRotation;
            copy.FinalRotation = item.FinalRotation;
            copy.IsStraightPipe = item.IsStraightPipe;

            if (item.VisualObject != null)
            {
                // Each copy's VisualObject is looked up in the scene by ID, so turns act on scene
                // objects and StartingState is never changed.
                copy.VisualObject = GeneralCommands.Get_PlaneObjectVisual_FromScene(item.VisualObject.ArchitectureComponentID);
            }

            CurrentState.Add(copy);
        }
    }

    private PipesMinigameDescriptor FindDescriptorByObjectID(string id)
    {
        foreach (PipesMinigameDescriptor item in CurrentState)
        {
            // Returns the first copy whose scene object has the given ArchitectureComponentID, or
            // null if none does.
            if (item.VisualObject == null)
                continue;
            if (item.VisualObject.ArchitectureComponentID.Equals(id))
                return item;
        }
        return null;
    }

    private void MovementFinished()
    {
        // The flag and queue are reset before CheckForEndgame, so the end check sees a finished
        // move and later clicks are accepted.
        PipesAreMoving = false;
        PipeAnimations.Clear();
        CheckForEndgame();
    }

    private void StartMovement()
    {
        // An empty queue, as after an instant turn, ends the move at once, so PipesAreMoving is
        // never set.
        if (PipeAnimations.Count <= 0)
        {
            MovementFinished();
            return;
        }
        ElapsedTime = 0f;
        PipesAreMoving = true;
    }

    /// <summary>
    /// A positive time queues a turn from the current rotation and plays MoveStoneSound when it is
    /// set; otherwise the full turn is applied at once.
    /// </summary>
    private void AddToMovement(PlaneObjectVisual visualObject, float rotationValue, float time)
    {
        if (visualObject == null)
            return;

       
        if (time > 0f)//jinak je to rovnou nastaveny
        {
            PipeAnimations.Add(new PipesMinigamePipeAnimation(visualObject, 
                                                                        visualObject.LayeComponentRotation,
                                                                        visualObject.LayeComponentRotation + rotationValue, 
                                                                        time));

            if (!string.IsNullOrEmpty(MoveStoneSound))
            {
                AudioManager.PlaySound(MoveStoneSound);
            }
        }
            
        else
            MovingAlg(visualObject, visualObject.LayeComponentRotation, visualObject.LayeComponentRotation + rotationValue, 1f);
    }

    private void MovingAlg(PlaneObjectVisual visualObject, float startRot, float endRot, float animationPhase)
    {
        if (visualObject == null)
            return;

        GeneralCommands.SetRotation(false, visualObject, Mathf.Lerp(startRot, endRot, AnimationCurve.Evaluate(animationPhase)));
        // Folding happens only at phase 1, after the last frame of a turn. For example, 315 turned
        // by 45 lands on 360 and is folded to 0, while -405 would become -45.
        if (animationPhase == 1f)
        {
            while (visualObject.LayeComponentRotation >= 360f)
                visualObject.LayeComponentRotation -= 360f;

            while (visualObject.LayeComponentRotation <= -360f)
                visualObject.LayeComponentRotation += 360f;
        }
    }

//------------------EVENTS---------------------
    public void ObjectClickAction(string ID, float time)
    {
        if (PipesAreMoving)
            return;
        PipesMinigameDescriptor descriptor = FindDescriptorByObjectID(ID);
        if (descriptor == null)
            return;
        AddToMovement(descriptor.VisualObject, RotationValue ,time);
        // TurnSoundItem plays on every accepted click, instant or animated, while MoveStoneSound
        // plays only for animated ones.
        AudioManager.PlaySound(TurnSoundItem);
        StartMovement();
    }
    //-----------------------------------------------
}
