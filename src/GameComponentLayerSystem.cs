/// <summary>
/// Vrstevny system pre GameComponent
/// </summary>
public class GameComponentLayerSystem : BaseLayerSystem
{
    public override float LayerSpacing
    {
        get { return ArchitectureConstants.LayerSpacingGameComponent; }
    }
}
