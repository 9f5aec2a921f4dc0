/*
 * Base GUI logic holding a serialized colour that tints later immediate-mode GUI drawing.
 */
using UnityEngine;

    public abstract class WithGUIElementsComponentLogic : GraphicArchitectureComponentLogic
    {
        [SerializeField]
        private Color _guiColor = Color.white;

        public Color GUIColor
        {
            get { return _guiColor; }
            set { _guiColor = value; }
        }

        /// <summary>
        /// Subclasses call this first, so GUI.color is set before their controls draw.
        /// </summary>
        public virtual void OnGUI()
        {
            GUI.color = GUIColor;
        }
    }
