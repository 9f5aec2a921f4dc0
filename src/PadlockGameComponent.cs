/*
 * Adds a menu entry for a minigame component that requires PadlockComponentLogic.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/Padlock/PadlockGameComponent")]
[RequireComponent(typeof(PadlockComponentLogic))]
public class PadlockGameComponent : BaseMinigameGameComponent
{
}
