using UnityEngine;

/// <summary>
/// Bazova komponenta minihry
/// </summary>
/// <remarks>
/// Each minigame component requires its own logic, a BaseMinigameComponentLogic, which holds the
/// rules.
/// </remarks>
public abstract class BaseMinigameGameComponent : SimpleGameComponent
{
}
