/*
 * Simple game part paired with ProgressionGamePartLogic, which saves and restores graph states.
 */
using UnityEngine;


[RequireComponent (typeof(ProgressionGamePartLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/ProgressionGamePart")]
public class ProgressionGamePart : SimpleGamePart
{
}
