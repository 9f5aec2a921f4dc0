/*
 * Abstract layer component that also requires a GamePartLayerSystem on its GameObject.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent (typeof (GamePartLayerSystem))]
public abstract class BaseGamePart : BaseLayerComponent
{
}
