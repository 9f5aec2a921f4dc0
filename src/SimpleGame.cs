using UnityEngine;

/// <summary>
/// Predstavuje vsetky drupy do HIP <c>graph instance patterns</c>. 
/// V komponente je mozne rozpoznat ktora cast ju obsahuje.
/// </summary>
[RequireComponent ( typeof (GraphicArchitectureComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/SimpleGame")]
public class SimpleGame : BaseGame
{
}
