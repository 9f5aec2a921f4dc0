using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logic of the PreHOB minigame: every item starts Placed, a collect action marks it Collected and
/// hides its visual, and the game ends when every item is Collected.
/// </summary>
public class PreHOBComponentLogic : BaseMinigameComponentLogic
{
    /// <summary>
    /// Plane objects of the items to collect; the list order is the order of ItemStates.
    /// </summary>
    [SerializeField]
    private List<PlaneObjectVisual> _itemObjects = new List<PlaneObjectVisual>();

    private List<PreHOBObjectStateEnum> _itemStates = new List<PreHOBObjectStateEnum>();

    public List<PlaneObjectVisual> ItemObjects
    {
        get
        {
            if (_itemObjects == null)
            {
                _itemObjects = new List<PlaneObjectVisual>();
            }
            return _itemObjects;
        }
        set { _itemObjects = value; }
    }

    /// <summary>
    /// The state of each item, by its index in ItemObjects.
    /// </summary>
    public List<PreHOBObjectStateEnum> ItemStates
    {
        get
        {
            if (_itemStates == null)
            {
                _itemStates = new List<PreHOBObjectStateEnum>();
            }
            return _itemStates;
        }
        private set { _itemStates = value; }
    }

    public override void Start()
    {
        base.Start();
        StartNewMinigameGame();
    }

    /// <summary>
    /// Every item is put back to Placed and its visual shown again.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();
        ItemStates.Clear();
        for (int i = 0; i < ItemObjects.Count; i++)
        {
            ItemStates.Add(PreHOBObjectStateEnum.Placed);
            PlaneObjectVisual visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(ItemObjects[i].ArchitectureComponentID);
            if (visual != null)
            {
                visual.PlaneObjectHidden = false;
            }
        }
    }

    /// <summary>
    /// With no items at all this returns true.
    /// </summary>
    public override bool EndingCondition()
    {
        foreach (PreHOBObjectStateEnum state in ItemStates)
        {
            if (state != PreHOBObjectStateEnum.Collected)
            {
                return false;
            }
        }
        return true;
    }

    private int FindItemIndexByID(string componentID)
    {
        for (int i = 0; i < ItemObjects.Count; i++)
        {
            if (ItemObjects[i].ArchitectureComponentID.Equals(componentID))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Only CollectItem acts: an unknown ID or an item already collected is ignored.
    /// </summary>
    public void ObjectAction(string componentID, PreHOBObjectActionEnum action)
    {
        if (action != PreHOBObjectActionEnum.CollectItem)
        {
            return;
        }
        int index = FindItemIndexByID(componentID);
        if (index < 0)
        {
            return;
        }
        if (ItemStates[index] == PreHOBObjectStateEnum.Collected)
        {
            return;
        }
        ItemStates[index] = PreHOBObjectStateEnum.Collected;
        PlaneObjectVisual visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(componentID);
        if (visual != null)
        {
            visual.PlaneObjectHidden = true;
        }
        CheckForEndgame();
    }
}
