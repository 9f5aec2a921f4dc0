/*
 * Adds a menu entry for a minigame component that requires PipesMinigameComponentLogic.
 */
using UnityEngine;
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/Pipes/PipesMinigameComponent")]
[RequireComponent(typeof(PipesMinigameComponentLogic))]
public class PipesMinigameComponent : BaseMinigameGameComponent
{
}
