/*
 * Adds a menu entry for a minigame component that requires PickLockComponentLogic.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/PickLock/PickLockGameComponent")]
[RequireComponent(typeof(PickLockComponentLogic))]
public class PickLockGameComponent : BaseMinigameGameComponent
{
}
