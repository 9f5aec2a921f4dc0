using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Graf scen
/// </summary>
/// <remarks>
/// Holds the scene nodes and the node the story is in now. Its state is saved as the SceneID of
/// the current node, an empty string when there is none.
/// </remarks>
public class SceneDefinitionGraph : ScriptableObject
{
    [SerializeField]
    private List<SceneDefinitionGraphNode> _nodesList;

    [SerializeField]
    private SceneDefinitionGraphNode _initialSceneDefinitionNode;

    [SerializeField]
    private SceneDefinitionGraphNode _currentSceneDefinitionNode;

    /// <summary>
    /// Uzly grafu
    /// </summary>
    public List<SceneDefinitionGraphNode> NodesList
    {
        get
        {
            if (_nodesList == null)
            {
                _nodesList = new List<SceneDefinitionGraphNode>();
            }
            return _nodesList;
        }
    }

    /// <summary>
    /// Uzol, v ktorom graf zacina
    /// </summary>
    public SceneDefinitionGraphNode InitialSceneDefinitionNode
    {
        get { return _initialSceneDefinitionNode; }
        set { _initialSceneDefinitionNode = value; }
    }

    /// <summary>
    /// Aktualny uzol grafu
    /// </summary>
    public SceneDefinitionGraphNode CurrentSceneDefinitionNode
    {
        get { return _currentSceneDefinitionNode; }
        set { _currentSceneDefinitionNode = value; }
    }

    /// <summary>
    /// Nastavi aktualny uzol na pociatocny
    /// </summary>
    public void SetSceneGraphToInitState()
    {
        CurrentSceneDefinitionNode = InitialSceneDefinitionNode;
    }

    /// <summary>
    /// Vrati stav grafu: SceneID aktualneho uzla
    /// </summary>
    public string GetObjectDataForSaving()
    {
        return CurrentSceneDefinitionNode == null ? string.Empty : CurrentSceneDefinitionNode.SceneID;
    }

    /// <summary>
    /// Nastavi aktualny uzol podla SceneID
    /// </summary>
    /// <remarks>
    /// Throws when no node of the graph has that SceneID.
    /// </remarks>
    public void LoadObjectFromSavedData(string data)
    {
        if (data == string.Empty)
        {
            CurrentSceneDefinitionNode = null;
            return;
        }
        foreach (var node in NodesList)
        {
            if (node != null && node.SceneID == data)
            {
                CurrentSceneDefinitionNode = node;
                return;
            }
        }
        throw new FormatException("Unknown scene node: " + data);
    }
}
