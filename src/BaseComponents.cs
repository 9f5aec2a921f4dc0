using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Bazova trieda vrstvy
/// </summary>
/// <remarks>
/// Bazova trieda definujuca zakladne prvke vrstvy.
/// </remarks>

[Serializable]
[RequireComponent (typeof (BaseLayerSystem))]
public abstract class BaseLayerComponent : BaseArchitectureComponent
{
    /// <summary>
    /// Vyska objektu.
    /// </summary>
    [SerializeField]
    private int _layerIndex;

    /// <summary>
    /// zapina a vypina rendering
    /// </summary>
    [SerializeField]
    private bool _layerVisible = true;

    /// <summary>
    /// Zapina a vypina refresh
    /// </summary>
    [SerializeField]
    private bool _layerEnabled = true;

    /// <summary>
    /// Rotacia objektu
    /// </summary>
    [SerializeField]
    private float _layerComponentRotation = 0;

    /// <summary>
    /// Nastavenie velkosti komponenty
    /// </summary>
    [SerializeField]
    private Vector2 _layerComponentSize = new Vector2(100, 100);

    /// <summary>
    /// Nastavenie pozytia komponenty, realny vs. relativny
    /// </summary>
    [SerializeField]
    private Vector2 _layerComponentCoord = Vector2.zero;

    /// <summary>
    /// Offset pozicie
    /// </summary>
    [SerializeField]
    private Vector2 _layerComponentCoordOffset = Vector2.zero;

    /// <summary>
    /// Startovacia hodnota animacie
    /// </summary>
    [SerializeField]
    private bool _animated = false;

    /// <summary>
    /// Okamzite zobrazenie
    /// </summary>
    [SerializeField]
    private bool _visualiseImmediately = true;

    /// <summary>
    /// Cache vrstevneho systemu
    /// </summary>
    private BaseLayerSystem _layerSystemCache;

    /// <summary>
    /// Cache vrstevneho systemu
    /// </summary>
    public BaseLayerSystem LayerSystemCache
    {
        get {
            if (_layerSystemCache == null)
            {
                _layerSystemCache = this.GetComponent<BaseLayerSystem>();
            }
            return _layerSystemCache;
        }
    }

    /// <summary>
    /// Animacia
    /// </summary>
    public virtual bool Animated {
        get { return _animated; }
        set { _animated = value; }
    }
    
    /// <summary>
    /// Zobrazenie
    /// </summary>
    public virtual bool LayerVisible
    {
        get { return _layerVisible; }
        set {
            _layerVisible = value;
            ChangeVisibleInChildren(value);
        }
    }

    /// <summary>
    /// Zapnutie a vypnutie aktualizacii
    /// </summary>
    public virtual bool LayerEnabled
    {
        get { return _layerEnabled; }
        set {
            _layerEnabled = value;
            ChangeEnabledInChilder(value);
        }
    }

    /// <summary>
    /// Offset a hlbka
    /// </summary>
    public virtual int LayerIndex
    {
        get { return _layerIndex; }
        set { _layerIndex = value; }
    }

    /// <summary>
    /// Rozmery komponenty
    /// </summary>
    public virtual Vector2 LayerComponentSize
    {
        get { return _layerComponentSize; }
        set {
            // Negative sizes are clamped to zero.
            _layerComponentSize = new Vector2(Mathf.Max(0, value.x), Mathf.Max(0, value.y));
            // Children are repositioned because their coordinates are relative to this size.
            NewComponentSize();
            
        }
    }

    /// <summary>
    /// Offset pozicie
    /// </summary>
    public virtual Vector2 LayerComponentCoordOffset
    {
        get { return _layerComponentCoordOffset; }
        set {
            _layerComponentCoordOffset = value;
            CalculateXYPositionRelativeToParentSize();
        }
    }

    /// <summary>
    /// Offset pozicie
    /// </summary>
    public virtual Vector2 LayerComponentCoord
    {
        get { return _layerComponentCoord; }
        set {
            _layerComponentCoord = value;
            CalculateXYPositionRelativeToParentSize();
        }
    }

    /// <summary>
    /// Rotacia
    /// </summary>
    public virtual float LayeComponentRotation
    {
        get { return _layerComponentRotation; }
        set {
            _layerComponentRotation = value;
            // Rotation is only about Z, as the game is 2D. Like the position, it is local to the parent.
            transform.localRotation = Quaternion.Euler(0, 0, _layerComponentRotation);
        }
    }

    /// <summary>
    /// Zobrazit
    /// </summary>
    public virtual bool VisualiseImmediately
    {
        get { return _visualiseImmediately; }
        set { _visualiseImmediately = value; }
    }

    /// <summary>
    /// MonoBehavior metoda Update
    /// </summary>
    protected override void Update()
    {
        base.Update();

        if(Animated)
        {
            // Self-assignment runs the setters again, so values changed by an animation are
            // applied to the transform every frame.
            LayerComponentSize = LayerComponentSize;
            LayerComponentCoord = LayerComponentCoord;
            LayeComponentRotation = LayeComponentRotation;
        }
    }

    /// <summary>
    /// Uklada data komponenty
    /// </summary>
    public override void SaveToFile()
    {
        base.SaveToFile();

        // The component saves first, then its scene children, recursively.
        LayerSystemCache.SaveToFileOnSceneChildren();
    }

    /// <summary>
    /// Nacita data komponenty
    /// </summary>
    public override void LoadFromFile()
    {
        base.LoadFromFile();

        LayerSystemCache.LoadFromFileOnSceneChildren();
    }
    /// <summary>
    /// Rekurzivne vypne aj povypina viditelnost vsetkych deti v hierarchii
    /// </summary>
    /// <param name="value">Visibility</param>
    private void ChangeVisibleInChildren(bool value)
    {
        LayerSystemCache.ChangeVisiblePropertyHierarchicaly(value);
    }

    /// <summary>
    /// Rekurzivne vypne aj povypina aktivitu vsetkych deti v hierarchii
    /// </summary>
    /// <param name="value">Activity</param>
    private void ChangeEnabledInChilder(bool value)
    {
        LayerSystemCache.ChangeEnabledPropertyHierarchicaly(value);
    }

    public override string ToString()
    {
        return "LayerIndex: " + LayerIndex + "|ID: " + ArchitectureComponentID + (AllowMultipleInstances ? " |Sign: " + InstanceSign : string.Empty) + ((string.IsNullOrEmpty(Note)) ? string.Empty : " |Note: " + Note);
    }
    /// <summary>
    /// Zacatok vizualizacie
    /// </summary>
    public virtual void InitialiseVisualisation()
    {
        CalculateXYPositionRelativeToParentSize();
    }

    /// <summary>
    /// Ukoncovacia metoda
    /// </summary>
    public virtual void ClearVisualisation()
    {
        // State is saved before destruction, or it would be lost.
        SaveToFile();
        LayerSystemCache.DestroyMeAndUnloadFromComponentManager();
    }

    /// <summary>
    /// Cascadovite akktualizuje pohody v hierarchii
    /// </summary>
    private void NewComponentSize()
    {
        foreach (BaseLayerComponent child in LayerSystemCache.SceneChildren)
        {
            child.CalculateXYPositionRelativeToParentSize();
        }
    }

    /// <summary>
    /// Vypocet novej pozicie v hierarchii
    /// </summary>
    private void CalculateXYPositionRelativeToParentSize()
    {
        if (LayerSystemCache.SceneParent == null)
        {
            // A root component sits at its parent's origin.
            transform.localPosition = Vector3.zero;
            return;
        }
        
        Vector2 parentSize = LayerSystemCache.SceneParent.LayerComponentSize;
        // Coord is measured from the parent's top-left corner with Y pointing down. Example:
        // parent 100x100 and coord (10, 20) give local (-40, 30). Z is kept for layer depth.
        transform.localPosition = new Vector3(-parentSize.x / 2 + LayerComponentCoord.x + LayerComponentCoordOffset.x,
                                                parentSize.y / 2 - LayerComponentCoord.y + LayerComponentCoordOffset.y,
                                                transform.localPosition.z);
    }
}



public class LayerComponentComparer : IComparer<BaseLayerComponent>
{
    public int Compare(BaseLayerComponent x, BaseLayerComponent y)
    {
        // Sorts by ascending LayerIndex; neither argument may be null.
        return x.LayerIndex.CompareTo(y.LayerIndex);
    }

    public static LayerComponentComparer SortLayerComponentsByLayerIndexAscendant()
    {
        return new LayerComponentComparer();
    }

}
