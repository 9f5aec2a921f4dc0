/// <summary>
/// Texture controller subtype that adds no members of its own.
/// </summary>
public class PlaneTextureLocalizedObjectControll : PlaneTextureObjectControll
{    
}
