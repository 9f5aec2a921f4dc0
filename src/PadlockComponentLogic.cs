/*
 * Runs a padlock puzzle of 48 slots, arranged as three bands of 16. Each slot holds a descriptor,
 * and only its identity number is compared with a target arrangement. StartNewMinigameGame
 * validates the inspector lists and copies StartingState into CurrentState. ItemClickByIndex
 * rotates one column of three slots, queues a crossfade between two scene visuals, and calls
 * StartMovement, which either finishes at once or sets ItemsAreMoving. Update advances every
 * queued crossfade from one shared ElapsedTime; once all are done, MovementFinished clears the
 * queue and calls CheckForEndgame, while EndingCondition compares CurrentState with EndingState
 * slot by slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Pairs an identity number, the only value compared when checking a solution, with a visual whose
/// ArchitectureComponentID AddToMovement uses to find the scene object to fade.
/// </summary>
[Serializable]
public class PadlockItemDescriptor
{
    public int identity;
    public PlaneObjectVisual associatedPlaneObject;

    public bool HasTheSameIdentityAs(PadlockItemDescriptor other)
    {
        // other must not be null, or reading other.identity throws NullReferenceException; callers
        // pass EndingState entries, which CorrectStartingState requires to be non-null.
        return identity == other.identity;
    }

    /// <summary>
    /// Builds a new descriptor holding the same identity and the same visual reference, so swapping
    /// entries in CurrentState never reorders StartingState.
    /// </summary>
    public PadlockItemDescriptor MakeCopy()
    {
        return new PadlockItemDescriptor { identity = identity, associatedPlaneObject = associatedPlaneObject };
    }

    public override string ToString()
    {
        // Gives the identity, a space, then the component ID; for example, identity 7 with no
        // visual gives "7 " with a trailing space.
        return identity.ToString() + " " + (associatedPlaneObject == null ? string.Empty : associatedPlaneObject.ArchitectureComponentID);
    }
}

/// <summary>
/// Describes one crossfade: PlaneObjectVisual1 fades out while PlaneObjectVisual2 fades in over
/// Time seconds. Update sets DoneFlag once the phase reaches 1, so later frames skip the entry.
/// </summary>
public class PadlockItemAnimation
{
    private PlaneObjectVisual _planeObjectVisual1;
    public PlaneObjectVisual PlaneObjectVisual1
    {
        get { return _planeObjectVisual1; }
        set { _planeObjectVisual1 = value; }
    }

    private PlaneObjectVisual _planeObjectVisual2;
    public PlaneObjectVisual PlaneObjectVisual2
    {
        get { return _planeObjectVisual2; }
        set { _planeObjectVisual2 = value; }
    }

    private float _time;
    public float Time
    {
        get { return _time; }
        // A negative duration is clamped to 0, which Update treats as an immediate full fade
        // (phase 1) rather than dividing by zero.
        set { _time = Mathf.Max(0f, value); }
    }
    bool _doneFlag;
    public bool DoneFlag
    {
        get { return _doneFlag; }
        set { _doneFlag = value; }
    }

    public PadlockItemAnimation(PlaneObjectVisual visualObject1, PlaneObjectVisual visualObject2, float time)
    {
        PlaneObjectVisual1 = visualObject1;
        PlaneObjectVisual2 = visualObject2;
        Time = time;
    }
}

public class PadlockComponentLogic : BaseMinigameComponentLogic
{
    /// <summary>
    /// Both state lists must have exactly this many entries; ItemClickByIndex addresses bands that
    /// start at offsets 0, 16 and 32.
    /// </summary>
    private const int NumberOfItems = 48;

    [SerializeField]
    private float _itemAnimationTime;
    [SerializeField]
    private string _prismClickAudioItem;
    /// <summary>
    /// Opening arrangement; every entry needs a visual for the crossfade lookup.
    /// </summary>
    [SerializeField]
    private List<PadlockItemDescriptor> _startingState = new List<PadlockItemDescriptor>();
    /// <summary>
    /// Target arrangement; only identity is read from these entries.
    /// </summary>
    [SerializeField]
    private List<PadlockItemDescriptor> _endingState = new List<PadlockItemDescriptor>();
    [SerializeField]
    private string _signalWhenMinigameEnds = "padlockMinigameEnded";
    #region properties

    /// <summary>
    /// Like the other list getters, this replaces a null backing list with a new empty one, so
    /// callers can use Count and indexers without null checks.
    /// </summary>
    public List<PadlockItemDescriptor> StartingState
    {
        get
        {
            if (_startingState == null)
                _startingState = new List<PadlockItemDescriptor>();
            return _startingState;
        }
        private set { _startingState = value; }
    }
    public List<PadlockItemDescriptor> EndingState
    {
        get
        {
            if (_endingState == null)
                _endingState = new List<PadlockItemDescriptor>();
            return _endingState;
        }
        set { _endingState = value; }
    }
    public float ItemAnimationTime
    {
        get { return _itemAnimationTime; }
        set { _itemAnimationTime = Mathf.Max(0f, value); }
    }
    public string PrismClickAudioItem
    {
        get { return _prismClickAudioItem; }
        set { _prismClickAudioItem = value; }
    }
    public string SignalWhenMinigameEnds
    {
        get { return _signalWhenMinigameEnds; }
        set
        {
            // A null assignment is ignored, so the name keeps its previous value, which starts as
            // "padlockMinigameEnded".
            if (value == null)
                return;
            _signalWhenMinigameEnds = value;
        }
    }
    /// <summary>
    /// Routes the base class's end signal to the same serialized field, so both properties read and
    /// write one value under the same null rule.
    /// </summary>
    public override string MinigameEndedSignal
    {
        get { return SignalWhenMinigameEnds; }
        set { SignalWhenMinigameEnds = value; }
    }

    /// <summary>
    /// Working arrangement that clicks change. It is filled only by CopyStartingStateToCurrentState
    /// and compared against EndingState.
    /// </summary>
    private List<PadlockItemDescriptor> _currentState;
    public List<PadlockItemDescriptor> CurrentState
    {
        get
        {
            if (_currentState == null)
                _currentState = new List<PadlockItemDescriptor>();
            return _currentState;
        }
        private set { _currentState = value; }
    }
    private List<PadlockItemAnimation> _padlockItemsAnimations = new List<PadlockItemAnimation>();
    public List<PadlockItemAnimation> PadlockItemsAnimations
    {
        get
        {
            if (_padlockItemsAnimations == null)
                _padlockItemsAnimations = new List<PadlockItemAnimation>();
            return _padlockItemsAnimations;
        }
        private set { _padlockItemsAnimations = value; }
    }

    /// <summary>
    /// Seconds since StartMovement last reset it. Every queued fade measures its phase from this
    /// one clock, so all fades of a move start together.
    /// </summary>
    private float _elapsedTime;
    public float ElapsedTime
    {
        get { return _elapsedTime; }
        private set { _elapsedTime = value; }
    }

    /// <summary>
    /// True from StartMovement until MovementFinished; while it is set, ItemClickByIndex ignores
    /// clicks.
    /// </summary>
    private bool _ItemsAreMoving;
    public bool ItemsAreMoving
    {
        get { return _ItemsAreMoving; }
        private set { _ItemsAreMoving = value; }
    }


    #endregion//properties
    public override void Start()
    {
        base.Start();

        StartNewMinigameGame();
    }

    public override void Update()
    {
        base.Update();

        // Between moves nothing advances, and ElapsedTime stays frozen until the next
        // StartMovement resets it.
        if (ItemsAreMoving == false)
            return;

        ElapsedTime += Time.deltaTime;

        for (int i = 0; i < PadlockItemsAnimations.Count; i++)
        {
            if (PadlockItemsAnimations[i] == null)
                continue;
            if (PadlockItemsAnimations[i].DoneFlag == true)
                continue;

            // The phase is the finished fraction of the fade. For example, with Time 0.5 and
            // ElapsedTime 0.2 the phase is 0.4, so the first visual sits at alpha 0.6 and the
            // second at 0.4; clamping holds the phase at 1 once time runs past the duration.
            float animationPhase = 0f;
            if (PadlockItemsAnimations[i].Time == 0f)
                animationPhase = 1f;
            else
                animationPhase = Mathf.Clamp01(ElapsedTime / PadlockItemsAnimations[i].Time);

            PadlockItemAnimationAlg(PadlockItemsAnimations[i].PlaneObjectVisual1, 
                                    PadlockItemsAnimations[i].PlaneObjectVisual2, 
                                    animationPhase);

            // The exact comparison works because Clamp01 returns exactly 1 once ElapsedTime
            // reaches Time.
            if (animationPhase == 1f)
                PadlockItemsAnimations[i].DoneFlag = true;
        }
        if (AllPadlockItemAnimationsDone())
        {
            MovementFinished();
        }
    }
/////////////////////////////////////////////////////////////////////
    private bool CorrectStartingState()
    {
        // Both lists must hold exactly 48 entries. Every starting entry needs a visual, while
        // ending entries only need to exist, because only their identity is compared.
        if (StartingState.Count != NumberOfItems)
            return false;
        if (EndingState.Count != NumberOfItems)
            return false;
        foreach (var item in StartingState)
        {
            if (item == null)
                return false;
            if (item.associatedPlaneObject == null)
                return false;
        }
        foreach (var item in EndingState)
        {
            if (item == null)
                return false;
        }
        
        return true;
    }
//	Vraci true pokud jsou vsechny PadlockItemAnimation dokoncene.  Pokud pole pro animace je prazdne tak aniacde jsou pokladany za dokoncene.
    private bool AllPadlockItemAnimationsDone()
    {
        foreach (var item in PadlockItemsAnimations)
        {
            // Null entries are skipped rather than treated as unfinished, so they cannot stall a
            // move.
            if (item == null)
                continue;
            if (item.DoneFlag == false)
                return false;
        }
        return true;
    }

    private bool CurrentStateIsTheSameAsEnding()
    {
        // Compares each CurrentState slot with the EndingState entry at the same index. With an
        // empty CurrentState the loop is skipped and the result is true.
        for (int i = 0; i < CurrentState.Count; i++)
        {
            if (!CurrentState[i].HasTheSameIdentityAs(EndingState[i]))
                return false;
        }
        return true;
    }

    private void MovementFinished()
    {
        // Clears the move state before calling CheckForEndgame, so the check runs with no move in
        // progress and later clicks are accepted.
        ItemsAreMoving = false;
        PadlockItemsAnimations.Clear();
        CheckForEndgame();
    }

    private void CopyStartingStateToCurrentState()
    {
        // Rebuilds CurrentState from copies so play never edits the inspector list.
        CurrentState.Clear();
        foreach (var item in StartingState)
        {
            if (item == null)
                continue;
            CurrentState.Add(item.MakeCopy());
        }
    }

    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();
        // If validation fails, the error is logged and CurrentState keeps whatever it held before.
        if (CorrectStartingState() == false)
        {
            Debug.LogError("Starting new Padlock  OutsidePool minigame: CorrectStartingState is FALSE please check correctness.");
            return;
        }
        CopyStartingStateToCurrentState();
    }

    public override bool EndingCondition()
    {
        return CurrentStateIsTheSameAsEnding();
    }

    private void StartMovement()
    {
        // With nothing queued, the move is already done: ItemsAreMoving stays false, so an instant
        // click never locks input, and the end is checked at once.
        if (PadlockItemsAnimations.Count <= 0)
        {
            MovementFinished();
            return;
        }
        ElapsedTime = 0f;
        ItemsAreMoving = true;
    }

    private void SwapItem(int firstIndex, int secondIndex)
    {
        // Does nothing unless all 48 entries are present, so any index from 0 to 47 is in range.
        if (CurrentState.Count != NumberOfItems) //48
            return;
        
        PadlockItemDescriptor tempDescriptor = CurrentState[firstIndex];
        CurrentState[firstIndex] = CurrentState[secondIndex];
        CurrentState[secondIndex] = tempDescriptor;
    }

    private void PadlockItemAnimationAlg(PlaneObjectVisual visual1, PlaneObjectVisual visual2, float animationPhase)
    {
        if (visual1 == null)
            return;
        if (visual2 == null)
            return;

        // Sets complementary alphas, 1 - phase and phase: at phase 0 only the first visual shows,
        // and at phase 1 only the second.
        GeneralCommands.SetAlpha(back: false, planeObjectVisual: visual1, alpha: 1f - animationPhase);
        GeneralCommands.SetAlpha(back: false, planeObjectVisual: visual2, alpha: animationPhase);
    }

    /// <summary>
    /// Resolves both visuals by ArchitectureComponentID through ComponentManager and silently gives
    /// up if either result is not a PlaneObjectVisual. A positive time queues a crossfade;
    /// otherwise the end state, with the first visual hidden and the second shown, is applied at
    /// once.
    /// </summary>
    private void AddToMovement(PlaneObjectVisual visualObject1, PlaneObjectVisual visualObject2, float time)
    {
        if (visualObject1 == null)
            return;
        if (visualObject2 == null)
            return;

        PlaneObject planeObject;
        ComponentManager.RetrievePlaneObject(visualObject1.ArchitectureComponentID, out planeObject);
        PlaneObjectVisual sceneVisual1 = planeObject as PlaneObjectVisual;
        if (sceneVisual1 == null)
            return;

        // planeObject is reused here because the first result has already been cast into
        // sceneVisual1.
        ComponentManager.RetrievePlaneObject(visualObject2.ArchitectureComponentID, out planeObject);

        PlaneObjectVisual sceneVisual2 = planeObject as PlaneObjectVisual;

        if (sceneVisual2 == null)
            return;//zeby se nespamovalo

        if (time > 0f)//jinak je to rovnou nastaveny
            PadlockItemsAnimations.Add(new PadlockItemAnimation(sceneVisual1, sceneVisual2, time));
        else
            PadlockItemAnimationAlg(sceneVisual1, sceneVisual2, 1f);

            
    }
//------------------EVENTS--------------------//
    public void ItemClickByIndex(int indexClicked, float time)
    {
        // indexClicked must be between 0 and 15, since slot 32 + indexClicked must exist. Clicks
        // during a move are dropped, which keeps the queued fades and CurrentState in step.
        if (ItemsAreMoving)
            return;

        AddToMovement(CurrentState[0 + indexClicked].associatedPlaneObject, CurrentState[32 + indexClicked].associatedPlaneObject, time);
        // The two swaps rotate a column. With a at slot i, b at 16+i and c at 32+i, the first swap
        // gives a, c, b and the second gives c, a, b, which matches the fade from a to c at slot
        // i. Swapping in the reverse order would give b, c, a instead; for example, i = 3 uses
        // slots 3, 19 and 35.
        SwapItem(16 + indexClicked, 32 + indexClicked);
        SwapItem(0 + indexClicked, 16 + indexClicked);
        if (time > 0f)//když se neanimuje, tak se netoči  ani hučí
            AudioManager.PlaySound(PrismClickAudioItem);
        StartMovement();
    }
}
