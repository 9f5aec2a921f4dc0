using UnityEngine;

/// <summary>
/// Predstavuje obsjah aplikacie: Scenu.
/// V komponente je mozne rozpoznat ktora cast ju obsahuje.
/// </summary>
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/SimpleGamePlane")]
[RequireComponent ( typeof (GraphicArchitectureComponentLogic))]
public class SimpleGamePlane : BaseGamePlane
{
}
