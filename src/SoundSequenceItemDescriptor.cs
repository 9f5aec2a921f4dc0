/*
 * Serializable step of a sound sequence: it names the bell that must be rung at this position,
 * holds a restriction object, and records whether the step has been completed.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundSequenceItemDescriptor {
    [SerializeField] private string _idOfBellObject;
    [SerializeField] private PlaneObjectVisual _rectrictionObject;
    [SerializeField] private bool _activeValue;
    public SoundSequenceItemDescriptor() {
    }
    public string IDOfBellObject {
        get { return _idOfBellObject; }
        set { _idOfBellObject = value; }
    }
    public PlaneObjectVisual RestrictionObject {
        get { return _rectrictionObject; }
        set { _rectrictionObject = value; }
    }
    public bool ActiveValue {
        get { return _activeValue; }
        set { _activeValue = value; }
    }
}
