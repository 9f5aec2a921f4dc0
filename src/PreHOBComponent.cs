/*
 * Adds a menu entry for a minigame component that requires PreHOBComponentLogic.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/PreHOB/PreHOBComponent")]
[RequireComponent(typeof(PreHOBComponentLogic))]
public class PreHOBComponent : BaseMinigameGameComponent
{
}
