/// <summary>
/// Vrstevny system pre PlaneObject
/// </summary>
public class PlaneObjectLayerSystem : BaseLayerSystem
{
    public override float LayerSpacing
    {
        get { return ArchitectureConstants.LayerSpacingPlaneObject; }
    }
}
