/*
 * Serializable record that pairs a bell's ID and its on-screen button object with the sound item
 * played when it is rung. The string setters ignore null, so the ID and sound item keep their
 * previous value and start out as empty strings.
 */
using System;
using UnityEngine;
[Serializable]
public class SoundSequenceBellObjectDescriptor {
    [SerializeField] private string _id = string.Empty;
    [SerializeField] private PlaneObjectVisual _buttonObject;
    [SerializeField] private string _soundItem = string.Empty;
    public SoundSequenceBellObjectDescriptor() {
    }
    public string ID {
        get { return _id; }
        set {
            if (value == null)
                return;
            _id = value;
        }
    }
    public PlaneObjectVisual ButtonObject {
        get { return _buttonObject; }
        set { _buttonObject = value; }
    }
    public string SounddItem {
        get { return _soundItem; }
        set {
            if (value == null)
                return;
            _soundItem = value;
        }
    }
}
