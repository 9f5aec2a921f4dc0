using UnityEngine;

public static class ArchitectureConstants
{
    /// <summary>
    /// Startovacia hodnota v editore
    /// </summary>
    public const int StartingLayerIndex = 0;

    /// <summary>
    /// Hlbka map, kde sa ukladaju jednotlive instancie komponent(feichur) so vzhladom.
    /// </summary>
    /// <remarks>
    /// Ak pridame komponentu do  komponenty cez gameobject.AddComponent<componenta>() je nutne nastavit mu hlbku cez LayerIndex
    /// </remarks>
    public const float LayerSpacingGamePart = 30f; 

    /// <summary>
    /// Hlbka map, kde sa ukladaju jednotlive instancie komponent(feichur) BEZ VZHLADU.
    /// </summary>
    public const float LayerSpacingGameComponent = 30f;

    /// <summary>
    /// Hlbka map, kde sa ukladaju jednotlive instancie komponent(feichur) so vzhladom.
    /// </summary>
    public const float LayerSpacingGamePlane = 30f;

    /// <summary>
    /// Hlbka kde sa ukladaju objekty feichury
    /// </summary>
    public const float LayerSpacingPlaneObject = 30f;
    /// <summary>
    /// Extra distance added to the far clipping plane.
    /// </summary>
    public const float BonusFarClippingPlane = 250f;

    public const int DefaultIDI = 0;

    /// <summary>
    /// Every component starts with this ID until one is assigned.
    /// </summary>
    public static readonly string DefaultComponentID = "ComponentID";
}
