    using UnityEngine;

/// <summary>
/// Predstavuje cast hry z pohladu grafu scen. Je to logicke usporiademanie, pretoze rozpoznava
/// Komponentu : ktora ju da pod seba v stromovej hierarchii
/// </summary>
[RequireComponent ( typeof (GraphicArchitectureComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/SimpleGamePart")]
	public class SimpleGamePart : BaseGamePart
    {
    }
