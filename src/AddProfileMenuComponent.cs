using UnityEngine;

/// <summary>
/// Predstavuje komponentu menu s moznostou zadat meno noveho profilu.
/// Na vytvorenie toho menu je potrebne pridat najprv GUIMenuPartu do scene a do nej pridat GUIMenuComponentu.
/// Potom uz len GUIMenuComponentu dat pod tuto komponentu. 
/// Komponenta je dostupna cez GUIMenu caez menu Component/
/// </summary>
[RequireComponent ( typeof (AddProfileMenuComponentLogic ))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/MainMenu/AddProfileMenu")]
public class AddProfileMenuComponent : WithGUIElementsComponent
{

}
