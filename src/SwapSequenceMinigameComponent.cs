/*
 * Declares an empty minigame component that needs SumItemsMinigameComponentLogic on the same
 * GameObject.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/SwapSequence/SwapSequenceComponent")]
[RequireComponent(typeof(SumItemsMinigameComponentLogic))]
public class SwapSequenceMinigameComponent : BaseMinigameGameComponent
{
    
}
