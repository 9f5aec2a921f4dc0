/// <summary>
/// Logika komponenty s grafickou reprezentaciou
/// </summary>
public class GraphicArchitectureComponentLogic : ArchitectureComponentLogic
{
}
