using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register komponent architektury
/// </summary>
/// <remarks>
/// Components register themselves in Awake and are looked up by ArchitectureComponentID.
/// </remarks>
public static class ComponentManager
{
    private static readonly List<BaseArchitectureComponent> _registeredObjects = new List<BaseArchitectureComponent>();

    public static void RegisterAnyObject(BaseArchitectureComponent component)
    {
        if (component == null)
        {
            return;
        }
        // Destroyed components compare equal to null and are dropped here.
        _registeredObjects.RemoveAll(registered => registered == null);
        if (!_registeredObjects.Contains(component))
        {
            _registeredObjects.Add(component);
        }
    }

    public static void UnregisterAnyObject(BaseArchitectureComponent component)
    {
        _registeredObjects.Remove(component);
    }

    public static bool RetrieveAnyObject(string id, out BaseArchitectureComponent component)
    {
        component = _registeredObjects.Find(registered => registered != null && registered.ArchitectureComponentID == id);
        return component != null;
    }

    public static bool RetrievePlaneObject(string id, out PlaneObject planeObject)
    {
        planeObject = _registeredObjects.Find(registered => registered is PlaneObject && registered != null && registered.ArchitectureComponentID == id) as PlaneObject;
        return planeObject != null;
    }
}
