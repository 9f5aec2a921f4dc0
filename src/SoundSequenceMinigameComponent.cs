/*
 * Empty marker component; its required companion component supplies all of the sound-sequence
 * minigame logic.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/SoundSequence/SoundSequenceMinigameComponent")]
[RequireComponent(typeof(SoundSequenceMinigameComponentLogic))]
public class SoundSequenceMinigameComponent : BaseMinigameGameComponent {
}
