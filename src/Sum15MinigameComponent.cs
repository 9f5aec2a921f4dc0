/*
 * Empty marker component; adding it also adds the required sum-items logic component.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/Sum15/Sum15MinigameComponent")]
[RequireComponent(typeof(SumItemsMinigameComponentLogic))]
public class Sum15MinigameComponent : BaseMinigameGameComponent {
}
