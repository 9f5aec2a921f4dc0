using UnityEngine;

/// <summary>
/// Predstavuje menu s nastaveniami volumormi pre zvuky a hudbu.
/// </summary>
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/MainMenu/OptionsMenu")]
[RequireComponent ( typeof (OptionsMenuComponentLogic ))]
public class OptionsMenuComponent : WithGUIElementsComponent
{
}
