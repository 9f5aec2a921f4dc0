using UnityEngine;

/// <summary>
/// Logicky prikaz s uzlom v editore grafu
/// </summary>
public abstract class BaseGUILogicOrder : BaseLogicOrder
{
    public virtual Vector2 PrefferedGUISIze
    {
        get { return new Vector2(200.0f, 60.0f); }
    }

    public virtual Color NodeColor
    {
        get { return Color.white; }
    }
}
