/// <summary>
/// Vrstevny system pre GamePlane
/// </summary>
public class GamePlaneLayerSystem : BaseLayerSystem
{
    public override float LayerSpacing
    {
        get { return ArchitectureConstants.LayerSpacingGamePlane; }
    }
}
