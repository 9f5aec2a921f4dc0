using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The plane objects that may glint as internal hints while the story is in one scene node.
/// </summary>
[Serializable]
public class InternalHintDescriptor
{
    [SerializeField]
    private SceneDefinitionGraphNode _sceneDefGraphNode;

    [SerializeField]
    private List<PlaneObject> _planeObjectsList = new List<PlaneObject>();

    public InternalHintDescriptor(SceneDefinitionGraphNode sceneDefGraphNode)
    {
        _sceneDefGraphNode = sceneDefGraphNode;
    }

    /// <summary>
    /// Uzol sceny, ku ktoremu patri
    /// </summary>
    public SceneDefinitionGraphNode SceneDefGraphNode
    {
        get { return _sceneDefGraphNode; }
    }

    /// <summary>
    /// Objekty, ktore mozu zablikat
    /// </summary>
    public List<PlaneObject> PlaneObjectsList
    {
        get
        {
            if (_planeObjectsList == null)
            {
                _planeObjectsList = new List<PlaneObject>();
            }
            return _planeObjectsList;
        }
    }
}
