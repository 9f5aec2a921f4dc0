/*
 * Runs a lock-picking minigame. Each cylinder's scene object drifts along y by fallSpeed per
 * second until it reaches downCoors.y, and each click pushes it back by a random 10 to 20 units.
 * StartNewMinigameGame turns valid PickLockDescriptors into PickLockCurrentDescriptors bound to
 * scene objects. Update moves those objects, marks a cylinder done once its y is at or below
 * upCoords.y, and calls CheckForEndgame every frame. EndingCondition holds when all cylinders are
 * done, and a done cylinder ignores further clicks and movement.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Inspector settings for one cylinder; only the y components of downCoors and upCoords are read,
/// and y grows as the cylinder falls.
/// </summary>
[Serializable]
public class PickLockDescriptor
{
    public PlaneObjectVisual cylinderObject;
    public string itemID = string.Empty;
    public float fallSpeed = 5f;
    public Vector2 downCoors = Vector2.zero;
    public Vector2 upCoords = Vector2.zero;

}

/// <summary>
/// Runtime state for one cylinder: its settings, the scene object that is actually moved, and
/// whether it has reached upCoords.
/// </summary>
[Serializable]
public class PickLockCurrentDescriptor
{
    public PickLockDescriptor picklockdescriptor;
    public bool cylinderDone;
    public PlaneObjectVisual cylinderFromScene;
}
public class PickLockComponentLogic : BaseMinigameComponentLogic
{


    #region properties
    [SerializeField]
    private List<PickLockDescriptor> _pickLockDescriptors = new List<PickLockDescriptor>();

    public List<PickLockDescriptor> PickLockDescriptors
    {
        get
        {
            if (_pickLockDescriptors == null)
                _pickLockDescriptors = new List<PickLockDescriptor>();
            return _pickLockDescriptors;
        }
        set { _pickLockDescriptors = value; }
    }
    [SerializeField]
    private string _signalWhenCylinderClick;
    public string SignalWhenCylinderClick
    {
        get { return _signalWhenCylinderClick; }
        set { _signalWhenCylinderClick = value; }
    }

    private List<PickLockCurrentDescriptor> _pickLockCurrentDescriptors;
    public List<PickLockCurrentDescriptor> PickLockCurrentDescriptors
    {
        get
        {
            if (_pickLockCurrentDescriptors == null)
                _pickLockCurrentDescriptors = new List<PickLockCurrentDescriptor>();
            return _pickLockCurrentDescriptors;
        }
        private set { _pickLockCurrentDescriptors = value; }
    }

    #endregion //properties

    public override void Update()
    {
        base.Update();

        foreach (PickLockCurrentDescriptor p in PickLockCurrentDescriptors)
        {
            if (p.cylinderDone == true)
                continue;

            // The checks run in order: a cylinder at or above upCoords.y is done for good, one at
            // or past downCoors.y stays put, and only one in between falls. For example, fallSpeed
            // 5 at 60 frames per second adds about 0.083 to y each frame.
            if (p.cylinderFromScene.LayerComponentCoord.y <= p.picklockdescriptor.upCoords.y)
            {
                p.cylinderDone = true;
                continue;
            }

            if (p.cylinderFromScene.LayerComponentCoord.y >= p.picklockdescriptor.downCoors.y)//it neability of falling under downCoors
                continue;

            p.cylinderFromScene.LayerComponentCoord = p.cylinderFromScene.LayerComponentCoord + new Vector2(0f, p.picklockdescriptor.fallSpeed * Time.deltaTime);
        }

        CheckForEndgame();
    }

    public override bool EndingCondition()
    {
        // If there are no current descriptors, the loop is skipped and the result is true.
        foreach (PickLockCurrentDescriptor p in PickLockCurrentDescriptors)
        {
            if (p.cylinderDone == false)
                return false;
        }
        return true;
    }
    private bool HasNeccessaryDescriptorFields(PickLockDescriptor descriptor)
    {
        if (descriptor == null)
        {
            Debug.LogWarning("Checking neccessary field of PickLockDescriptor , but entire descriptor is null.");
            return false;
        }
        // Descriptors without an itemID or a cylinderObject are dropped with a warning; itemID is
        // not otherwise read here.
        if (string.IsNullOrEmpty(descriptor.itemID))
        {
            Debug.LogWarning("In PickLockDescriptor is object with null or empty ID");
            return false;
        }
        if (descriptor.cylinderObject == null)
        {
            Debug.LogWarning("In HutShelfDescriptor is symbolObjectPair1 is null ");
            return false;
        }
        return true;
    }
    public override void Start()
    {
        base.Start();

        StartNewMinigameGame();
    }


    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();

        // Cleared first, so a restart does not keep cylinders, or their done flags, from the
        // previous round.
        PickLockCurrentDescriptors.Clear();
        foreach (PickLockDescriptor p in PickLockDescriptors)
        {
            if (p == null)
                continue;

            if (HasNeccessaryDescriptorFields(p) == false)////to prevent , when descriptor is missing IDs 
                continue;

            PickLockCurrentDescriptor currentDescriptor = CreateNewCurrentDescriptor(p);

            if (currentDescriptor != null)
                PickLockCurrentDescriptors.Add(currentDescriptor);
        }
    }

    private PickLockCurrentDescriptor CreateNewCurrentDescriptor(PickLockDescriptor item)
    {
        if (item == null)
            return null;

        PickLockCurrentDescriptor currentDescriptor = new PickLockCurrentDescriptor();
        currentDescriptor.picklockdescriptor = item;
        currentDescriptor.cylinderDone = false;

        // Looks up the scene object by the inspector object's ArchitectureComponentID; Update and
        // CylinderClick move this scene object, not cylinderObject.
        currentDescriptor.cylinderFromScene = GeneralCommands.Get_PlaneObjectVisual_FromScene(item.cylinderObject.ArchitectureComponentID);
        // When the lookup fails the descriptor is left out, so the game runs with fewer pins.
        if (currentDescriptor.cylinderFromScene == null)
        {
            Debug.LogError("Didnt find cylinder from scene!");
            return null;
        }

        return currentDescriptor;
    }

    public void CylinderClick(string componentID)
    {
        PickLockCurrentDescriptor currentPick = FindCurrentPickLockByCylinderObjectID(componentID);
        if (currentPick == null)
            return;

        if (currentPick.cylinderDone == true)
            return;

        float randomJorel = RandomGenerators.MultipurposeRandomGenerator.GetRandomFloat(10f, 20f);
        // A negative y change pushes the cylinder toward upCoords. For example, with upCoords.y at
        // 40 and the cylinder at 70, two pushes of 15 reach 40, and the next Update marks it done.
        currentPick.cylinderFromScene.LayerComponentCoord = currentPick.cylinderFromScene.LayerComponentCoord + new Vector2(0f, -randomJorel);

        // Raised after the push, for every accepted click.
        NewEvent(new SignalEvent(this, SignalWhenCylinderClick));
    }

    private PickLockCurrentDescriptor FindCurrentPickLockByCylinderObjectID(string id)
    {
        foreach (PickLockCurrentDescriptor item in PickLockCurrentDescriptors)
        {
            if (item.picklockdescriptor == null)
                continue;
            // Matches on the inspector cylinderObject's ID, the same ID used to find the scene
            // object, and returns the first match or null.
            if (item.picklockdescriptor.cylinderObject != null && item.picklockdescriptor.cylinderObject.ArchitectureComponentID.Equals(id))
                return item;
            }
        return null;
    }


//----------------------------------------
}
