using UnityEngine;

/// <summary>
/// Uzol grafu scen
/// </summary>
/// <remarks>
/// One scene of the game; its name is the asset's name (Object.name).
/// </remarks>
public class SceneDefinitionGraphNode : ScriptableObject
{
    [SerializeField]
    private string _sceneID = string.Empty;

    /// <summary>
    /// Identifikator sceny; it is also what the graph saves for its current node.
    /// </summary>
    public string SceneID
    {
        get { return _sceneID; }
        set { _sceneID = value; }
    }
}
