using UnityEngine;

/// <summary>
/// Predstavuje Komponentu hry.
/// V komponente je mozne rozpoznat do akej scene patri
/// </summary>
[RequireComponent ( typeof (GraphicArchitectureComponentLogic)) ]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/SimpleGameComponent")]
public class SimpleGameComponent : BaseGameComponent
{
}
