using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the mouse into plane object events each frame: a right-button press raises RightClicked,
/// a left-button press clicks the front-most plane object under the mouse, and the mouse moving
/// onto or off that object sends MouseEnter or MouseLeave. All mouse input is dropped while
/// GameVisualisationManager.MouseInputEnabled is false.
/// </summary>
public class InputManager : MonoSingleton<InputManager>
{
    public delegate void InputManagerEventHandler();

    public event InputManagerEventHandler RightClicked;

    private PlaneObject _planeObjectUnderMouse;

    public override void Update()
    {
        if (!GameVisualisationManager.Instance.MouseInputEnabled)
        {
            return;
        }

        if (Input.GetMouseButtonDown(1) && RightClicked != null)
        {
            RightClicked();
        }

        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        PlaneObject hit = FindFrontMostPlaneObject(worldPoint);

        // A destroyed object compares equal to null, so it gets no MouseLeave.
        if (hit != _planeObjectUnderMouse)
        {
            if (_planeObjectUnderMouse != null)
            {
                _planeObjectUnderMouse.MouseLeave();
            }
            _planeObjectUnderMouse = hit;
            if (hit != null)
            {
                hit.MouseEnter();
            }
        }

        if (Input.GetMouseButtonDown(0) && hit != null)
        {
            hit.MouseClick(MouseClickType.LeftClick);
        }
    }

    /// <summary>
    /// The plane object nearest the camera (smallest world z) whose enabled box collider holds the
    /// point and whose CollisionOccured agrees; null when there is none.
    /// </summary>
    private PlaneObject FindFrontMostPlaneObject(Vector3 worldPoint)
    {
        List<PlaneObject> hits = new List<PlaneObject>();
        foreach (PlaneObject planeObject in Object.FindObjectsOfType<PlaneObject>())
        {
            if (ColliderHoldsPoint(planeObject, worldPoint) && planeObject.CollisionOccured(worldPoint))
            {
                hits.Add(planeObject);
            }
        }
        if (hits.Count == 0)
        {
            return null;
        }
        hits.Sort(PlaneObjectDepthComparer.SortPlaneObjectsByRealDepthAscendant());
        return hits[0];
    }

    /// <summary>
    /// The box is taken in the object's local space, z ignored.
    /// </summary>
    private static bool ColliderHoldsPoint(PlaneObject planeObject, Vector3 worldPoint)
    {
        BoxCollider box = planeObject.collider as BoxCollider;
        if (box == null || !box.enabled)
        {
            return false;
        }
        Vector3 localPoint = planeObject.transform.InverseTransformPoint(worldPoint);
        return Mathf.Abs(localPoint.x - box.center.x) <= box.size.x / 2f
            && Mathf.Abs(localPoint.y - box.center.y) <= box.size.y / 2f;
    }
}
