using System;
using UnityEngine;

/// <summary> Helper class for the minigame. Contains the information of a sequence segment. </summary> 
[Serializable]
public class SimpleSequenceMinigameDescriptor {
    ///<summary>ID of the segment</summary>
    [SerializeField] private string _id;
    ///<summary>Which specific object</summary>
    [SerializeField] private PlaneObjectVisual _buttonObject;
    ///<summary>Which specific object</summary>
    [SerializeField] private PlaneObjectVisual _controllObject;
    ///<summary>The position of the segment in the sequence. </summary>
    [SerializeField] private int _sequenceOrder;
    ///<summary>Whether the segment is switched on. </summary>
    [SerializeField] private bool _activeValue;
    /// <summary>
    /// Instances are serialized from the inspector. The runtime copy in AddToCurrent is built
    /// through this constructor and the setters.
    /// </summary>
    public SimpleSequenceMinigameDescriptor() { }
    ///<summary> Getter and setter for the id. </summary>
    public string ID {
        get { return _id; }
        set { _id = value; }
    }
    ///<summary> Getter and setter for the button object. </summary>
    public PlaneObjectVisual ButtonObject {
        get { return _buttonObject; }
        set { _buttonObject = value; }
    }
    ///<summary> Getter and setter for the actual state. </summary>
    public bool ActiveValue {
        get { return _activeValue; }
        set { _activeValue = value; }
    }
    ///<summary> Getter and setter for the controll object. </summary>
    public PlaneObjectVisual ControllObject {
        get { return _controllObject; }
        set { _controllObject = value; }
    }
    ///<summary> Getter and setter for the sequence order. </summary>
    public int SequenceOrder {
        get { return _sequenceOrder; }
        set { _sequenceOrder = value; }
    }
}
