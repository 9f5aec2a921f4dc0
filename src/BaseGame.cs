using UnityEngine;

/// <summary>
/// Bazova trieda hry.
/// </summary>
public abstract class BaseGame : BaseArchitectureComponent
{
}
