/*
 * Abstract layer component that also requires a GameComponentLayerSystem on its GameObject.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent (typeof (GameComponentLayerSystem))]
public abstract class BaseGameComponent : BaseLayerComponent
{

}
