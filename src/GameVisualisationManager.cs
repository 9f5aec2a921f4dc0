using UnityEngine;

/// <summary>
/// Scene-wide visualisation switches. While MouseInputEnabled is false, InputManager and the
/// plane objects ignore the mouse.
/// </summary>
public class GameVisualisationManager : MonoSingleton<GameVisualisationManager>
{
    [SerializeField]
    private bool _mouseInputEnabled = true;

    /// <summary>
    /// Zapnutie a vypnutie vstupu mysi
    /// </summary>
    public bool MouseInputEnabled
    {
        get { return _mouseInputEnabled; }
        set { _mouseInputEnabled = value; }
    }
}
