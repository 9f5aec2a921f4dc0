using UnityEngine;

/// <summary>
/// The required logic component carries the rules of the segment sequence.
/// </summary>
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/SimpleSequence/SimpleSequenceMinigameComponent")]
[RequireComponent(typeof(SimpleSequenceMinigameComponentLogic))]
public class SimpleSequenceMinigameComponent : BaseMinigameGameComponent {
}
