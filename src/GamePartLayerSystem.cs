/// <summary>
/// Vrstevny system pre GamePart
/// </summary>
public class GamePartLayerSystem : BaseLayerSystem
{
    public override float LayerSpacing
    {
        get { return ArchitectureConstants.LayerSpacingGamePart; }
    }
}
