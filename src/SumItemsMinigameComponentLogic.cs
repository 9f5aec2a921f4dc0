/*
 * Runs a swap-the-stones puzzle. Each slot holds a number and a stone visual, and sum sequences
 * group slots whose numbers must add up to a target. StartNewMinigameGame checks the starting
 * state set in the inspector and copies it into working lists. ObjectClickAction takes one click
 * to select a stone and a second click to swap it with another; the slot data changes at once and
 * an animation is queued. Update runs the queued animations on one shared clock, and when all are
 * done MovementFinished recolours the indicators and calls CheckForEndgame. Clicks are ignored
 * while stones are moving.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SumItemsMinigameComponentLogic : BaseMinigameComponentLogic
{
    [SerializeField]
    private string _moveStoneSound;

    [SerializeField]
    private PlaneObjectVisual _selector1Object;

    /// <summary>
    /// Seconds since the current batch of swaps began. StartMovement resets it, and every queued
    /// animation measures its phase against this one clock.
    /// </summary>
    private float _elapsedTime = 0f;
    /// <summary>
    /// Gates both Update and ObjectClickAction: while it is true, animations advance and clicks are
    /// ignored.
    /// </summary>
    private bool _stonesAreMoving = false;

    /// <summary>
    /// The layout set in the inspector. Play never changes it, because
    /// CopyStartingStateToCurrentState builds new descriptors from it rather than reusing these.
    /// </summary>
    [SerializeField]
    private List<SumItemsMinigameSlotDescriptor> _startingState = new List<SumItemsMinigameSlotDescriptor>();
    [SerializeField]
    private List<SumItemsMinigameSumSequenceDescriptor> _startingStateSequences = new List<SumItemsMinigameSumSequenceDescriptor>();

    [SerializeField]
    private float _animationTime = 1f;

    [SerializeField]
    private AnimationCurve _animationCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

    [SerializeField]
    private AnimationCurve _selectorTurningOnAnim = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
    
    [SerializeField]
    private AnimationCurve _selectorTurningOffAnim = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 0.0f);

    [SerializeField]
    private float _selectorTurningDuration = 0.25f;

    /// <summary>
    /// The working copy that swaps change. Slot IDs stay in place, while values and stone visuals
    /// move between entries.
    /// </summary>
    private List<SumItemsMinigameSlotDescriptor> _currentState = new List<SumItemsMinigameSlotDescriptor>();
    private List<SumItemsMinigameSumSequenceDescriptor> _currentStateSequences = new List<SumItemsMinigameSumSequenceDescriptor>();
    private List<Sum15MinigameAnimation> _sum15MinigameAnimations = new List<Sum15MinigameAnimation>();

    /// <summary>
    /// -1 means no stone is selected. Any other value is an index into CurrentState, chosen by the
    /// first click of a swap.
    /// </summary>
    private int _firstIndexSelected = -1;

    public AnimationCurve SelectorTurningOnAnim { get => _selectorTurningOnAnim; set => _selectorTurningOnAnim = value; }
    public AnimationCurve SelectorTurningOffAnim { get => _selectorTurningOffAnim; set => _selectorTurningOffAnim = value; }
    /// <summary>
    /// Negative durations are stored as 0.
    /// </summary>
    public float SelectorTurningDuration { get => _selectorTurningDuration; set => _selectorTurningDuration = Mathf.Max(0f, value); }

    public PlaneObjectVisual Selector1Object { get => _selector1Object; set => _selector1Object = value; }
    /// <summary>
    /// This getter and the list getters below recreate an empty list if Unity left the field null,
    /// so callers never receive null.
    /// </summary>
    public List<SumItemsMinigameSlotDescriptor> StartingState { get => _startingState == null ? _startingState = new List<SumItemsMinigameSlotDescriptor>() : _startingState; private set => _startingState = value; }
    public List<SumItemsMinigameSumSequenceDescriptor> StartingStateSequences { get => _startingStateSequences == null ? _startingStateSequences = new List<SumItemsMinigameSumSequenceDescriptor>() : _startingStateSequences; private set => _startingStateSequences = value; }

    public float AnimationTime { get => _animationTime; set { _animationTime = Mathf.Max(0, value); } }
    public AnimationCurve AnimationCurve { get => _animationCurve; set => _animationCurve = value; }

    public string MoveStoneSound { get => _moveStoneSound; set => _moveStoneSound = value; }

    public List<SumItemsMinigameSlotDescriptor> CurrentState { get => _currentState == null ? _currentState = new List<SumItemsMinigameSlotDescriptor>() : _currentState; private set => _currentState = value; }
    public List<SumItemsMinigameSumSequenceDescriptor> CurrentStateSequences { get => _currentStateSequences == null ? _currentStateSequences = new List<SumItemsMinigameSumSequenceDescriptor>() : _currentStateSequences; private set => _currentStateSequences = value; }
    public List<Sum15MinigameAnimation> Sum15MinigameAnimations { get => _sum15MinigameAnimations == null ? _sum15MinigameAnimations = new List<Sum15MinigameAnimation>() : _sum15MinigameAnimations; private set => _sum15MinigameAnimations = value; }

    public float ElapsedTime { get => _elapsedTime; private set => _elapsedTime = value; }
    public bool StonesAreMoving { get => _stonesAreMoving; private set => _stonesAreMoving = value; }
    public int FirstIndexSelected { get => _firstIndexSelected; private set => _firstIndexSelected = value; }

    /// <summary>
    /// A new round starts as soon as the component starts.
    /// </summary>
    public override void Start()
    {
        base.Start();
        StartNewMinigameGame();
    }

    public override void Update()
    {
        base.Update();
        if (!StonesAreMoving)
        {
            return;
        }
        // Advances only while stones are moving, so the clock measures from the StartMovement that
        // set it to zero.
        ElapsedTime += Time.deltaTime;
        for (int i = 0; i < Sum15MinigameAnimations.Count; i++)
        {
            if (Sum15MinigameAnimations[i] == null)
            {
                continue;
            }
            if (Sum15MinigameAnimations[i].DoneFlag)
            {
                continue;
            }
            float animationPhase = 0f;
            // A zero duration counts as already finished, which also avoids dividing by zero.
            if (Sum15MinigameAnimations[i].Time == 0f)
            {
                animationPhase = 1f;
            }
            else
            {
                // Example: with Time 0.5 and ElapsedTime 0.2 the phase is 0.4. At ElapsedTime 0.6
                // it clamps to 1.
                animationPhase = Mathf.Clamp01(ElapsedTime / Sum15MinigameAnimations[i].Time);
            }
            MovingAlg(Sum15MinigameAnimations[i].PlaneObjectVisual1, Sum15MinigameAnimations[i].PlaneObjectVisual1_M, Sum15MinigameAnimations[i].PlaneObjectVisual2, Sum15MinigameAnimations[i].PlaneObjectVisual2_M, Sum15MinigameAnimations[i].Object1StartCoord, Sum15MinigameAnimations[i].Object2StartCoord, animationPhase);
            // MovingAlg has already applied the final placement for phase 1 above, so the flag is
            // set only after that frame has been drawn.
            if (animationPhase == 1f)
            {
                Sum15MinigameAnimations[i].DoneFlag = true;
            }
        }
        // Null entries are ignored, so an empty or all-null list counts as done on the first
        // moving frame.
        if (AllSwapStonesAnimationsDone())
        {
            MovementFinished();
        }
    }


    /// <summary>
    /// A sequence is usable only with a non-empty ID, at least one slot ID and an indicator. Each
    /// failure except null also logs a warning.
    /// </summary>
    private bool ValidSequenceDescriptor(SumItemsMinigameSumSequenceDescriptor desc)
    {
        if (desc == null)
        {
            return false;
        }
        if (string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogWarning("SumItemsMinigameSumSequenceDescriptor missing ID");
            return false;
        }
        // The SlotIDs getter never returns null, so reading Count here cannot fail on a missing
        // list.
        if (desc.SlotIDs.Count <= 0)
        {
            Debug.LogWarning("SumItemsMinigameSumSequenceDescriptor missing Ids of this sum sequence");
            return false;
        }
        if (desc.Indicator == null)
        {
            Debug.LogWarning("SumItemsMinigameSumSequenceDescriptor missing Indicator");
            return false;
        }
        return true;
    }

    private bool ValidSlotDescriptor(SumItemsMinigameSlotDescriptor desc)
    {
        if (desc == null)
        {
            return false;
        }
        if (string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogWarning("SumItemsMinigameSlotDescriptor missing ID");
            return false;
        }
        if (desc.PlaneObject == null)
        {
            Debug.LogWarning("SumItemsMinigameSlotDescriptor missing PlaneObject");
            return false;
        }
        if (desc.MovingPartObject == null)
        {
            Debug.LogWarning("SumItemsMinigameSlotDescriptor missing MovingPartObject");
            return false;
        }
        return true;
    }

    /// <summary>
    /// All or nothing: a single invalid slot or sequence rejects the whole starting state.
    /// </summary>
    private bool CorrectStartingState()
    {
        foreach (SumItemsMinigameSlotDescriptor s in StartingState)
        {
            if (!ValidSlotDescriptor(s))
            {
                return false;
            }
        }
        foreach (SumItemsMinigameSumSequenceDescriptor s in StartingStateSequences)
        {
            if (!ValidSequenceDescriptor(s))
            {
                return false;
            }
        }
        return true;
    }

    private bool AllSwapStonesAnimationsDone()
    {
        foreach (Sum15MinigameAnimation animation in Sum15MinigameAnimations)
        {
            if (animation == null)
            {
                continue;
            }
            if (!animation.DoneFlag)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Valid indices are 0 to CurrentState.Count - 1. The -1 used for no selection fails here.
    /// </summary>
    private bool GoodIndex(int index)
    {
        if (index < 0)
        {
            return false;
        }
        if (index >= CurrentState.Count)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Met when, for every sequence, the values of its slots add up to ValueForFinish. Unknown slot
    /// IDs add 0, and an empty sequence list is met at once. Example: slots holding 4, 5 and 6 in a
    /// sequence with target 15 pass.
    /// </summary>
    public override bool EndingCondition()
    {
        foreach (SumItemsMinigameSumSequenceDescriptor seqDesc in CurrentStateSequences)
        {
            int sum = 0;
            foreach (string slotID in seqDesc.SlotIDs)
            {
                SumItemsMinigameSlotDescriptor slot = FindSlotDesctiptorBySlotID(slotID);
                if (slot != null)
                {
                    sum += slot.Value;
                }
            }
            if (sum != seqDesc.ValueForFinish)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the first descriptor with a matching ID, so a duplicate ID always resolves to the
    /// earlier slot.
    /// </summary>
    private SumItemsMinigameSlotDescriptor FindSlotDesctiptorBySlotID(string slotID)
    {
        foreach(SumItemsMinigameSlotDescriptor desc in CurrentState)
        {
            if (desc.ID.Equals(slotID))
            {
                return desc;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches the stone visual's component ID. Stones move between descriptors when swapped, so
    /// the result is the slot the stone occupies now.
    /// </summary>
    private SumItemsMinigameSlotDescriptor FindDescriptorByPlaneObjectID(string id)
    {
        foreach(SumItemsMinigameSlotDescriptor slot in CurrentState)
        {
            if (slot.PlaneObject.ArchitectureComponentID.Equals(id))
            {
                return slot;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds new descriptors so swaps leave StartingState unchanged. Each visual is fetched again
    /// from the scene by its ArchitectureComponentID.
    /// </summary>
    private void CopyStartingStateToCurrentState()
    {
        // Clearing first stops a restart from adding to the previous round's slots.
        CurrentState.Clear();
        foreach (SumItemsMinigameSlotDescriptor desc in StartingState)
        {
            // An invalid entry ends the whole copy here, so later slots and all sequences are left
            // uncopied.
            if (!ValidSlotDescriptor(desc))
            {
                Debug.LogWarning("Skipping SumItemsSlotDescriptor because its not valid!");
                return;
            }
            SumItemsMinigameSlotDescriptor copy = new SumItemsMinigameSlotDescriptor();
            copy.ID = desc.ID;
            copy.Value = desc.Value;
            if (desc.PlaneObject != null)
            {
                copy.PlaneObject = GeneralCommands.Get_PlaneObjectVisual_FromScene(desc.PlaneObject.ArchitectureComponentID);
            }
            if (desc.MovingPartObject != null)
            {
                copy.MovingPartObject = GeneralCommands.Get_PlaneObjectVisual_FromScene(desc.MovingPartObject.ArchitectureComponentID);
            }
            CurrentState.Add(copy);
        }
        CurrentStateSequences.Clear();
        foreach (SumItemsMinigameSumSequenceDescriptor seqDesc in StartingStateSequences)
        {
            if (!ValidSequenceDescriptor(seqDesc))
            {
                Debug.LogWarning("Skipping SumItemsSequenceDescriptor because its not valid!");
                return;
            }
            SumItemsMinigameSumSequenceDescriptor copy = new SumItemsMinigameSumSequenceDescriptor();
            copy.ID = seqDesc.ID;
            copy.ValueForFinish = seqDesc.ValueForFinish;
            copy.ColorON = seqDesc.ColorON;
            copy.ColorOFF = seqDesc.ColorOFF;
            // The slot ID list is shared with the starting descriptor, not duplicated.
            copy.SlotIDs = seqDesc.SlotIDs;
            if (seqDesc.Indicator != null)
            {
                copy.Indicator = GeneralCommands.Get_PlaneObjectVisual_FromScene(seqDesc.Indicator.ArchitectureComponentID);
            }
            CurrentStateSequences.Add(copy);
        }
    }

    public override void StartNewMinigameGame()
    {
        // Order matters: the base setup runs first, then validation and the copy, and finally the
        // indicators are coloured for the starting layout.
        base.StartNewMinigameGame();
        // On failure the working lists keep whatever they held before.
        if (!CorrectStartingState())
        {
            Debug.LogError("Sum15 Minigame Starting state is not correct.");
            return;
        }
        CopyStartingStateToCurrentState();
        RefreshIndicators();
    }

    /// <summary>
    /// Clearing the moving flag before the refresh and the endgame check makes clicks possible
    /// again. Clearing the list lets the next swap start a fresh batch.
    /// </summary>
    private void MovementFinished()
    {
        StonesAreMoving = false;
        Sum15MinigameAnimations.Clear();
        
        RefreshIndicators();
        CheckForEndgame();
    }

    /// <summary>
    /// Colours each indicator ColorON when its sequence already adds up to ValueForFinish, using
    /// the same sum as EndingCondition, and ColorOFF otherwise. Sequences without an indicator are
    /// skipped.
    /// </summary>
    private void RefreshIndicators()
    {
        foreach(SumItemsMinigameSumSequenceDescriptor desc in CurrentStateSequences)
        {
            if (desc.Indicator == null)
            {
                continue;
            }
            int sum = 0;
            foreach (string slotID in desc.SlotIDs)
            {
                SumItemsMinigameSlotDescriptor slot = FindSlotDesctiptorBySlotID(slotID);
                if (slot != null)
                {
                    sum += slot.Value;
                }
            }
            GeneralCommands.SetColor(false, desc.Indicator, sum == desc.ValueForFinish ? desc.ColorON : desc.ColorOFF);
        }
    }

    /// <summary>
    /// Without a queued animation, such as an instant swap with time &lt;= 0, the moving flag stays
    /// off and MovementFinished runs at once.
    /// </summary>
    private void StartMovement()
    {
        if (Sum15MinigameAnimations.Count <= 0)
        {
            MovementFinished();
            return;
        }
        // The clock is reset before the flag is set, so the first moving Update measures from
        // zero.
        ElapsedTime = 0;
        StonesAreMoving = true;
    }

    /// <summary>
    /// Returns -1 for an empty ID or a stone that is not in any slot.
    /// </summary>
    private int FindIndexByStoneID(string stoneID)
    {
        if (string.IsNullOrEmpty(stoneID))
        {
            return -1;
        }
        for(int i = 0; i < CurrentState.Count; i++)
        {
            if (CurrentState[i].PlaneObject.ArchitectureComponentID.Equals(stoneID))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Two clicks make a swap. The first click on a stone stores its index and shows the selector.
    /// A second click on a different stone swaps the two. The time argument is the animation length
    /// in seconds; a value of 0 or less places the stones at once.
    /// </summary>
    public void ObjectClickAction(string ID, float time)
    {
        if (StonesAreMoving)
        {
            return;
        }
        SumItemsMinigameSlotDescriptor currentSlotDesc = FindDescriptorByPlaneObjectID(ID);
        if (currentSlotDesc == null)
        {
            return;
        }
        int indexToClick = -1;
        // No stone is selected yet, so this click becomes the selection.
        if (!GoodIndex(FirstIndexSelected))
        {
            int stoneIndex = FindIndexByStoneID(ID);
            if (GoodIndex(stoneIndex))
            {
                FirstIndexSelected = stoneIndex;
            }
            if (Selector1Object != null)
            {
                PlaneObjectVisual selectorVisual = GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector1Object.ArchitectureComponentID);
                if (selectorVisual != null)
                {
                    // Fades the selector in over SelectorTurningDuration, following
                    // SelectorTurningOnAnim.
                    selectorVisual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector1Object, SelectorTurningDuration, SelectorTurningOnAnim), NodeSlotsFlags.None);
                }
                // The selector is placed at the selected stone's coordinate shifted by (5, -20).
                Vector2 posOffset = new Vector2(5, -20f);
                PlaneObjectVisual currentVisual = GeneralCommands.Get_PlaneObjectVisual_FromScene(CurrentState[FirstIndexSelected].PlaneObject.ArchitectureComponentID);
                if (currentVisual != null)
                {
                    selectorVisual.LayerComponentCoord = currentVisual.LayerComponentCoord + posOffset;
                }
            }
            return;
        }
        // A stone is already selected, so this click chooses the stone to swap with.
        indexToClick = FindIndexByStoneID(ID);
        if (!GoodIndex(indexToClick))
        {
            return;
        }
        // Clicking the selected stone again keeps the selection and does nothing.
        if (indexToClick == FirstIndexSelected)
        {
            return;
        }
        // AddToMovement reads the visuals' current coordinates before SwapStonePositions changes
        // the slot data. The data swap itself moves no visual.
        CancelAllSelectors();
        AddToMovement(CurrentState[FirstIndexSelected].PlaneObject, CurrentState[FirstIndexSelected].MovingPartObject, CurrentState[indexToClick].PlaneObject, CurrentState[indexToClick].MovingPartObject, time);
        SwapStonePositions(FirstIndexSelected, indexToClick);
        StartMovement();
        FirstIndexSelected = -1;
    }

    /// <summary>
    /// Swaps the value, the stone and the moving part, but not the ID, so sequences keep pointing
    /// at the same slot. Example: slot A (3, stone S1) and slot B (7, S2) become A (7, S2) and B
    /// (3, S1).
    /// </summary>
    private void SwapStonePositions(int firstIndex, int secondIndex)
    {
        if (!GoodIndex(firstIndex))
        {
            return;
        }
        if (!GoodIndex(secondIndex))
        {
            return;
        }
        int tempValue = CurrentState[firstIndex].Value;
        PlaneObjectVisual tempPlaneObject = CurrentState[firstIndex].PlaneObject;
        PlaneObjectVisual tempPlaneObjectM = CurrentState[firstIndex].MovingPartObject;

        CurrentState[firstIndex].Value = CurrentState[secondIndex].Value;
        CurrentState[firstIndex].PlaneObject = CurrentState[secondIndex].PlaneObject;
        CurrentState[firstIndex].MovingPartObject = CurrentState[secondIndex].MovingPartObject;

        CurrentState[secondIndex].Value = tempValue;
        CurrentState[secondIndex].PlaneObject = tempPlaneObject;
        CurrentState[secondIndex].MovingPartObject = tempPlaneObjectM;
    }

    /// <summary>
    /// Returns without queueing or moving anything if any of the four visuals is null.
    /// </summary>
    private void AddToMovement(PlaneObjectVisual visualObject1, PlaneObjectVisual visualObject1_M, PlaneObjectVisual visualObject2, PlaneObjectVisual visualObject2_M, float time)
    {
        if (visualObject1 == null)
        {
            return;
        }
        if (visualObject1_M == null)
        {
            return;
        }
        if (visualObject2 == null)
        {
            return;
        }
        if (visualObject2_M == null)
        {
            return;
        }
        // A positive time queues an animation and plays the move sound if one is set. Otherwise
        // the stones are placed in their final positions at once.
        if (time > 0)
        {
            Sum15MinigameAnimations.Add(new Sum15MinigameAnimation(visualObject1, visualObject1_M, visualObject2, visualObject2_M, visualObject1.LayerComponentCoord, visualObject2.LayerComponentCoord, time));
            if (!string.IsNullOrEmpty(MoveStoneSound))
            {
                AudioManager.PlaySound(MoveStoneSound);
            }
        }
        else
        {
            MovingAlg(visualObject1, visualObject1_M, visualObject2, visualObject2_M, visualObject1.LayerComponentCoord, visualObject2.LayerComponentCoord, 1f);
        }
    }

    /// <summary>
    /// While the phase is below 1, the static stones are hidden and the moving parts are shown,
    /// travelling between the two start coordinates. At phase 1 the visibility is reversed and each
    /// static stone is placed at the other's start point. AnimationCurve remaps the phase before
    /// the lerp.
    /// </summary>
    private void MovingAlg(PlaneObjectVisual visual1, PlaneObjectVisual visual1_M, PlaneObjectVisual visual2, PlaneObjectVisual visual2_M, Vector2 visual1StartCoord, Vector2 visual2StartCoord, float animationPhase)
    {
        if (visual1 == null)
        {
            return;
        }
        if (visual1_M == null)
        {
            return;
        }
        if (visual2 == null)
        {
            return;
        }
        if (visual2_M == null)
        {
            return;
        }
        if (animationPhase < 1f)
        {
            // Animations are not completed. Continue moving.
            visual1.PlaneObjectAlpha = 0f;
            visual2.PlaneObjectAlpha = 0f;
            visual1_M.PlaneObjectAlpha = 1f;
            visual2_M.PlaneObjectAlpha = 1f;
            visual1_M.LayerComponentCoord = Vector2.Lerp(visual1StartCoord, visual2StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual2_M.LayerComponentCoord = Vector2.Lerp(visual2StartCoord, visual1StartCoord, AnimationCurve.Evaluate(animationPhase));
        }
        else
        {
            // Final frame: the moving parts are hidden, and all four visuals end at the opposite
            // start coordinate.
            visual1.PlaneObjectAlpha = 1f;
            visual2.PlaneObjectAlpha = 1f;
            visual1_M.PlaneObjectAlpha = 0f;
            visual2_M.PlaneObjectAlpha = 0f;
            visual1_M.LayerComponentCoord = Vector2.Lerp(visual1StartCoord, visual2StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual2_M.LayerComponentCoord = Vector2.Lerp(visual2StartCoord, visual1StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual1.LayerComponentCoord = Vector2.Lerp(visual1StartCoord, visual2StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual2.LayerComponentCoord = Vector2.Lerp(visual2StartCoord, visual1StartCoord, AnimationCurve.Evaluate(animationPhase));
        }
    }

    /// <summary>
    /// Fades the selector out. Passing excludeAnim as true skips the fade.
    /// </summary>
    private void CancelAllSelectors(bool excludeAnim = false)
    {
        if (Selector1Object != null && !excludeAnim)
        {
            PlaneObjectVisual selectorVisual = GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector1Object.ArchitectureComponentID);
            selectorVisual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector1Object, SelectorTurningDuration, SelectorTurningOffAnim), NodeSlotsFlags.None);
        }
    }
}

/// <summary>
/// One board slot. ID is its fixed key, while Value, PlaneObject and MovingPartObject move with the
/// stone when it is swapped.
/// </summary>
[Serializable]
public class SumItemsMinigameSlotDescriptor
{
    [SerializeField]
    private string _id;
    [SerializeField]
    private int _value;
    [SerializeField]
    private PlaneObjectVisual _planeObject;
    [SerializeField]
    private PlaneObjectVisual _movingPartObject;

    public string ID { get => _id; set => _id = value; }
    public int Value { get => _value; set => _value = value; }
    public PlaneObjectVisual PlaneObject { get => _planeObject; set => _planeObject = value; }
    public PlaneObjectVisual MovingPartObject { get => _movingPartObject; set => _movingPartObject = value; }
}

/// <summary>
/// A group of slot IDs whose values must add up to ValueForFinish. Indicator is coloured ColorON
/// when they do and ColorOFF otherwise.
/// </summary>
[Serializable]
public class SumItemsMinigameSumSequenceDescriptor
{
    [SerializeField]
    private string _id;
    [SerializeField]
    private int _valueForFinish;
    [SerializeField]
    private PlaneObjectVisual _indicator;

    [SerializeField]
    private List<string> _slotIDs = new List<string>();

    [SerializeField]
    private Color _colorON = Color.green;

    [SerializeField]
    private Color _colorOFF = Color.red;

    public string ID { get => _id; set => _id = value; }
    public int ValueForFinish { get => _valueForFinish; set => _valueForFinish = value; }
    /// <summary>
    /// The getter recreates an empty list if the field is null, so it never returns null.
    /// </summary>
    public List<string> SlotIDs { get => _slotIDs == null ? _slotIDs = new List<string>() : _slotIDs; set => _slotIDs = value; }
    public PlaneObjectVisual Indicator { get => _indicator; set => _indicator = value; }
    public Color ColorOFF { get => _colorOFF; set => _colorOFF = value; }
    public Color ColorON { get => _colorON; set => _colorON = value; }
}
