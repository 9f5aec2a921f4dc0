using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vrstevny system komponenty
/// </summary>
/// <remarks>
/// Finds the layer components up and down the transform tree, pushes save, load, visibility and
/// enabled state to the children and keeps the layer depth: local z is -LayerIndex times the
/// spacing, so a higher index is nearer the camera.
/// </remarks>
public class BaseLayerSystem : MonoBehaviour
{
    private BaseLayerComponent _layerComponentCache;

    public BaseLayerComponent LayerComponent
    {
        get
        {
            if (_layerComponentCache == null)
            {
                _layerComponentCache = GetComponent<BaseLayerComponent>();
            }
            return _layerComponentCache;
        }
    }

    /// <summary>
    /// Vzdialenost medzi vrstvami
    /// </summary>
    public virtual float LayerSpacing
    {
        get { return ArchitectureConstants.LayerSpacingGameComponent; }
    }

    /// <summary>
    /// A scene object, not an asset: only those get their own material copies while playing.
    /// </summary>
    public bool NowInScene
    {
        get { return gameObject.activeInHierarchy; }
    }

    /// <summary>
    /// The nearest layer component up the transform tree.
    /// </summary>
    public BaseLayerComponent SceneParent
    {
        get
        {
            for (Transform parent = transform.parent; parent != null; parent = parent.parent)
            {
                BaseLayerComponent found = parent.GetComponent<BaseLayerComponent>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The nearest layer components down the transform tree.
    /// </summary>
    public List<BaseLayerComponent> SceneChildren
    {
        get
        {
            List<BaseLayerComponent> children = new List<BaseLayerComponent>();
            CollectSceneChildren(transform, children);
            return children;
        }
    }

    private static void CollectSceneChildren(Transform parent, List<BaseLayerComponent> children)
    {
        foreach (Transform child in parent)
        {
            BaseLayerComponent found = child.GetComponent<BaseLayerComponent>();
            if (found != null)
            {
                children.Add(found);
            }
            else
            {
                CollectSceneChildren(child, children);
            }
        }
    }

    protected virtual void Start()
    {
        RefreshLayerDepth();
        if (LayerComponent != null && LayerComponent.VisualiseImmediately)
        {
            LayerComponent.InitialiseVisualisation();
        }
    }

    protected virtual void Update()
    {
        RefreshLayerDepth();
    }

    public void RefreshLayerDepth()
    {
        if (LayerComponent == null)
        {
            return;
        }
        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3(position.x, position.y, -LayerComponent.LayerIndex * LayerSpacing);
    }

    public void SaveToFileOnSceneChildren()
    {
        foreach (BaseLayerComponent child in SceneChildren)
        {
            child.SaveToFile();
        }
    }

    public void LoadFromFileOnSceneChildren()
    {
        foreach (BaseLayerComponent child in SceneChildren)
        {
            child.LoadFromFile();
        }
    }

    public void ChangeVisiblePropertyHierarchicaly(bool value)
    {
        foreach (BaseLayerComponent child in SceneChildren)
        {
            // The child's setter pushes the value further down.
            child.LayerVisible = value;
        }
    }

    public void ChangeEnabledPropertyHierarchicaly(bool value)
    {
        foreach (BaseLayerComponent child in SceneChildren)
        {
            child.LayerEnabled = value;
        }
    }

    /// <summary>
    /// Removes the component and everything under it from the ComponentManager and destroys the
    /// GameObject.
    /// </summary>
    public void DestroyMeAndUnloadFromComponentManager()
    {
        foreach (BaseArchitectureComponent component in GetComponentsInChildren<BaseArchitectureComponent>(true))
        {
            ComponentManager.UnregisterAnyObject(component);
        }
        Destroy(gameObject);
    }
}
