/*
 * Abstract layer component that also requires a GamePlaneLayerSystem on its GameObject.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent (typeof (GamePlaneLayerSystem))]
public abstract class BaseGamePlane : BaseLayerComponent
{

}
