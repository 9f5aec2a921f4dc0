/*
 * Base for GUI menu components; setting the colour here also pushes it into the paired
 * WithGUIElementsComponentLogic.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent (typeof (WithGUIElementsComponentLogic))]
public abstract class WithGUIElementsComponent : SimpleGameComponent
{
    /// <summary>
    /// Not serialized, so only the logic's copy keeps an edited colour.
    /// </summary>
    private Color _guiColor = Color.white;
    /// <summary>
    /// Farba
    /// </summary>
    public Color GUIColor
    {
        get { return _guiColor; }

        set {
			(this.ArchitectureComponentLogic as WithGUIElementsComponentLogic).GUIColor = value;
			_guiColor = value;
        }
    }
   
}
