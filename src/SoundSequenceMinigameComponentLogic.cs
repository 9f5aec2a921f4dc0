/*
 * Runs a sequence puzzle in which the player must click bell objects in the order set by the
 * starting sequence. StartNewMinigameGame validates the serialized bells and steps, copies the
 * steps into a working list with every step inactive, and then sets each step's restriction object
 * alpha. SequenceSegmentAction maps a clicked component ID to a bell and compares that bell with
 * the first inactive step. On a match it completes the step, plays the bell's sound, signals the
 * bell's animation and checks for the end; otherwise it clears all steps and signals every bell.
 * EndingCondition holds once no working step is inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundSequenceMinigameComponentLogic : BaseMinigameComponentLogic {
    #region serialized
    /// <summary>
    /// Bell definitions. Sequence steps look a bell up by its ID, while clicks look it up by its
    /// button object's component ID.
    /// </summary>
    [SerializeField] private List<SoundSequenceBellObjectDescriptor> _bellObjects = new List<SoundSequenceBellObjectDescriptor>();
    /// <summary>
    /// Template sequence. It is copied into fresh descriptors on each new game, so the steps
    /// completed during play never change this list.
    /// </summary>
    [SerializeField] private List<SoundSequenceItemDescriptor> _startingSequenceState = new List<SoundSequenceItemDescriptor>();
    [SerializeField] private float _restrictionShowDuration = 0.25f;
    [SerializeField] private float _restrictionHideDuration = 0.25f;
    [SerializeField] private AnimationCurve _restrictionShowAlphaAnim = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
    [SerializeField] private AnimationCurve _restrictionHideAlphaAnim = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 0.0f);
    [SerializeField] private string _wrongMoveSoundItem = string.Empty;
    /// <summary>
    /// Signal name sent as a SignalEvent to a bell's logic, both on a correct ring and to every
    /// bell when the sequence restarts.
    /// </summary>
    [SerializeField] private string _bellAnimSignal = "bellAnim";
    /// <summary>
    /// Name passed to the global particle manager, which shows it at the mouse position on each
    /// correct ring.
    /// </summary>
    [SerializeField] private string _bellSoundGlobParticle = "RD_SoundWave";
    #endregion
    #region properties
    public string BellSoundGlobParticle
    {
        get { return _bellSoundGlobParticle; }
        set { _bellSoundGlobParticle = value; }
    }
    public List<SoundSequenceBellObjectDescriptor> BellObjects
    {
        // Recreates the list if serialization or the public setter left it null, so callers can
        // iterate without a null check.
        get
        {
            if (_bellObjects == null)
            {
                _bellObjects = new List<SoundSequenceBellObjectDescriptor>();
            }
            return _bellObjects;
        }
        set { _bellObjects = value; }
    }
    public List<SoundSequenceItemDescriptor> StartingSequenceState
    {
        get
        {
            if (_startingSequenceState == null)
            {
                _startingSequenceState = new List<SoundSequenceItemDescriptor>();
            }
            return _startingSequenceState;
        }
        set { _startingSequenceState = value; }
    }
    public float RestrictionHideDuration
    {
        get
        {
            return _restrictionHideDuration;
        }
        set
        {
            // Negative values are clamped, so -1 is stored as 0.
            _restrictionHideDuration = Mathf.Max(0.0f, value);
        }
    }
    public float RestrictionShowDuration
    {
        get
        {
            return _restrictionShowDuration;
        }
        set
        {
            _restrictionShowDuration = Mathf.Max(0.0f, value);
        }
    }
    public AnimationCurve RestrictionShowAlphaAnim
    {
        get { return _restrictionShowAlphaAnim; }
        set { _restrictionShowAlphaAnim = value; }
    }
    public AnimationCurve RestrictionHideAlphaAnim
    {
        get { return _restrictionHideAlphaAnim; }
        set { _restrictionHideAlphaAnim = value; }
    }
    public string WrongMoveSoundItem
    {
        get { return _wrongMoveSoundItem; }
        set
        {
            // A null assignment is ignored and the previous sound item is kept.
            if (value == null)
                return;
            _wrongMoveSoundItem = value;
        }
    }
    public string BellAnimSignal
    {
        get { return _bellAnimSignal; }
        set
        {
            if (value == null)
                return;
            _bellAnimSignal = value;
        }
    }
    #endregion
    #region other methods
    /// <summary>
    /// Working copy of the sequence for the current game. The first item whose ActiveValue is false
    /// is the step the player must hit next.
    /// </summary>
    private List<SoundSequenceItemDescriptor> _currentSequenceItems = new List<SoundSequenceItemDescriptor>();
    public List<SoundSequenceItemDescriptor> CurrentSequenceItems
    {
        get
        {
            if (_currentSequenceItems == null)
            {
                _currentSequenceItems = new List<SoundSequenceItemDescriptor>();
            }
            return _currentSequenceItems;
        }
        set { _currentSequenceItems = value; }
    }
    #endregion
    #region validator methods
    /// <summary>
    /// Linear scan using string.Equals, which is an ordinal, case-sensitive comparison; it returns
    /// true on the first bell whose ID matches.
    /// </summary>
    private bool BellObjectsContainsID(string id)
    {
        for (int i = 0; i < BellObjects.Count; i++)
        {
            if (BellObjects[i].ID.Equals(id))
            {
                return true;
            }
        }
        return false;
    }
    private bool IsValidBellObject(SoundSequenceBellObjectDescriptor desc)
    {
        if (string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogWarning("SoundSequenceBellObjectDescriptor Id cannot be null or empty!");
            return false;
        }
        if (desc.ButtonObject == null)
        {
            Debug.LogWarning("SoundSequenceBellObjectDescriptor with ID " + desc.ID + " no button object defined!");
            return false;
        }
        return true;
    }
    private bool IsValidSequenceItem(SoundSequenceItemDescriptor desc)
    {
        if (string.IsNullOrEmpty(desc.IDOfBellObject))
        {
            Debug.LogWarning("SoundSequenceItemDescriptor Id cannot be null or empty!");
            return false;
        }
        if (!BellObjectsContainsID(desc.IDOfBellObject))
        {
            Debug.LogWarning("SoundSequenceItemDescriptor refers to bell object with nonexistent ID!");
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns false at the first problem and logs it. The bell checks run before the step checks,
    /// so BellObjectsContainsID is only reached after every bell has a non-empty ID.
    /// </summary>
    private bool CorrectStartingState()
    {
        if (BellObjects.Count == 0)
        {
            Debug.LogError("BellObjects cannot be 0");
            return false;
        }
        if (StartingSequenceState.Count == 0)
        {
            Debug.LogError("StartingSequenceState cannot be 0");
            return false;
        }
        foreach (var item in BellObjects)
        {
            if (!IsValidBellObject(item))
                return false;
        }
        foreach (var item in StartingSequenceState)
        {
            if (!IsValidSequenceItem(item))
                return false;
        }
        return true;
    }
    #endregion
    #region framework base overriden functions
    /// <summary> Ending condition for the mnigame, override this method with the game logic. </summary>  
    public override bool EndingCondition() {
        // True when every working step is active. On an empty working list, such as after a start
        // that failed validation, it is also true.
        foreach (var item in CurrentSequenceItems) {
            if (!item.ActiveValue)
                return false;
        }
        return true;
    }
    /// <summary> Additional start steps, after the CustomOnStart of the substance. </summary>  
    public override void Start() {
        base.Start();
        StartNewMinigameGame();
    }
    ///<summary> Clean up, setup and start up a new minigame game, called from start normally.</summary>
    public override void StartNewMinigameGame() {
        base.StartNewMinigameGame();
        // An invalid setup returns before copying, so the working list keeps its previous contents
        // (empty on first start) and the restriction alphas are not set.
        if (!CorrectStartingState())
        {
            Debug.LogError("SoundSequence Minigame Starting state is not correct.");
            return;
        }
        // Order matters: the restriction alphas are read from the working list, so the copy has to
        // come first.
        CopyStartingStateToCurrentState();
        InitAlphasOnRestrictions();
    }
    #endregion
    #region main minigame logic
    /// <summary>
    /// Builds new descriptors so that completion flags live only on the copies; each copy is given
    /// the same restriction object reference as its template step.
    /// </summary>
    private void CopyStartingStateToCurrentState() {
        CurrentSequenceItems.Clear();
        foreach (SoundSequenceItemDescriptor item in StartingSequenceState)
        {
            if (item == null)
                continue;
            SoundSequenceItemDescriptor newItem = new SoundSequenceItemDescriptor();
            newItem.ActiveValue = false;
            newItem.IDOfBellObject = item.IDOfBellObject;
            newItem.RestrictionObject = item.RestrictionObject;
            CurrentSequenceItems.Add(newItem);
        }
    }
    /// <summary> Initialize the alphas on the restrictions, so all restrictions are active. This should not be done with bolt, because not every object is active, and onStart is sequenced. </summary>
    private void InitAlphasOnRestrictions() {
        foreach (var item in CurrentSequenceItems) {
            GeneralCommands.SetAlpha(true, item.RestrictionObject, 1.0f);
        }
    }
    #endregion
    #region minigame gameplay logic
    /// <summary>
    /// Matches a click by the bell button's scene component ID, not by the bell's own ID, and
    /// returns null for clicks on anything that is not a bell.
    /// </summary>
    private SoundSequenceBellObjectDescriptor FindBellObjectDescByObjectID(string objectID) {
        foreach (var item in BellObjects) {
            if (item.ButtonObject.ArchitectureComponentID.Equals(objectID))
                return item;
        }
        return null;
    }
    /// <summary>
    /// Steps are completed front to back, so the first inactive step names the expected bell. With
    /// steps A, B, C and A done, it returns B; when all steps are done it returns null.
    /// </summary>
    private SoundSequenceItemDescriptor FindNextItemFromCurrentSequence() {
        foreach (var item in CurrentSequenceItems) {
            if (!item.ActiveValue) {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Resets every step's progress and sends the bell animation signal to all bells. The
    /// restriction alphas are not changed here.
    /// </summary>
    private void RestartSequence()
    {
        AudioManager.PlaySound(WrongMoveSoundItem);
        foreach (var item in CurrentSequenceItems)
        {
            item.ActiveValue = false;
        }
        foreach (var item in BellObjects)
        {
            // Looks up the live scene visual by component ID, and any bell not found in the scene
            // is skipped.
            PlaneObjectVisual visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(item.ButtonObject.ArchitectureComponentID);
            if(visual != null)
            {
                visual.ArchitectureComponentLogic.NewEvent(new SignalEvent(this, BellAnimSignal));
            }
        }
    }
    #endregion
    #region exposed
    /// <summary>
    /// Ignores clicks on non-bells and any click after the last step. Example: with sequence B, A
    /// and B done, clicking A's button completes step 2 and CheckForEndgame then sees every step
    /// active; clicking B's button instead restarts from step 1.
    /// </summary>
    public void SequenceSegmentAction(string componentID) {
        SoundSequenceBellObjectDescriptor bellObject = FindBellObjectDescByObjectID(componentID);
        if(bellObject == null)
        {
            return;
        }
        SoundSequenceItemDescriptor nextItemInSeq = FindNextItemFromCurrentSequence();
        if(nextItemInSeq == null)
        {
            return;
        }

        // Compares bell IDs rather than objects, so the same bell may appear in several steps.
        if (nextItemInSeq.IDOfBellObject.Equals(bellObject.ID))
        {
            nextItemInSeq.ActiveValue = true;
            AudioManager.PlaySound(bellObject.SounddItem);
            PlaneObjectVisual visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(bellObject.ButtonObject.ArchitectureComponentID);
            if (visual != null)
            {
                visual.ArchitectureComponentLogic.NewEvent(new SignalEvent(this, BellAnimSignal));
            }
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(BellSoundGlobParticle, GlobalParticleManager.MousePositionForGlobalParticle());
            // Reached only after a correct ring, so a restart never triggers the end check.
            CheckForEndgame();
        } else
        {
            RestartSequence();
        }
    }
    #endregion
}
