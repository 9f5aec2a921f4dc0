using UnityEngine;

/// <summary>
/// Vseobecne prikazy nad komponentami sceny
/// </summary>
/// <remarks>
/// With back set, the given object is first looked up in the scene by its ArchitectureComponentID,
/// so a serialized reference reaches the scene instance.
/// </remarks>
public static class GeneralCommands
{
    public static BaseArchitectureComponent Get_BaseArchitectureComponent_FromScene(string architectureComponentID)
    {
        BaseArchitectureComponent component;
        ComponentManager.RetrieveAnyObject(architectureComponentID, out component);
        return component;
    }

    public static PlaneObjectVisual Get_PlaneObjectVisual_FromScene(string architectureComponentID)
    {
        PlaneObject planeObject;
        ComponentManager.RetrievePlaneObject(architectureComponentID, out planeObject);
        return planeObject as PlaneObjectVisual;
    }

    public static void SetAlpha(bool back, PlaneObjectVisual planeObjectVisual, float alpha)
    {
        PlaneObjectVisual visual = FromScene(back, planeObjectVisual);
        if (visual != null)
        {
            visual.PlaneObjectAlpha = alpha;
        }
    }

    public static void SetRotation(bool back, PlaneObjectVisual planeObjectVisual, float rotation)
    {
        PlaneObjectVisual visual = FromScene(back, planeObjectVisual);
        if (visual != null)
        {
            visual.LayeComponentRotation = rotation;
        }
    }

    public static void SetColor(bool back, PlaneObjectVisual planeObjectVisual, Color color)
    {
        PlaneObjectVisual visual = FromScene(back, planeObjectVisual);
        if (visual != null)
        {
            visual.TintColor = color;
        }
    }

    /// <summary>
    /// An order setting the visual's alpha to curve(elapsed / duration) each frame, ending on
    /// curve(1).
    /// </summary>
    public static BaseLogicOrder CreateChangeAlphaLogicOrderOverTime(PlaneObjectVisual planeObjectVisual, float duration, AnimationCurve curve)
    {
        ChangeAlphaOverTimeLogicOrder order = ScriptableObject.CreateInstance<ChangeAlphaOverTimeLogicOrder>();
        order.PlaneObjectVisual = planeObjectVisual;
        order.Duration = duration;
        order.AlphaCurve = curve;
        return order;
    }

    private static PlaneObjectVisual FromScene(bool back, PlaneObjectVisual planeObjectVisual)
    {
        if (back && planeObjectVisual != null)
        {
            return Get_PlaneObjectVisual_FromScene(planeObjectVisual.ArchitectureComponentID);
        }
        return planeObjectVisual;
    }
}
