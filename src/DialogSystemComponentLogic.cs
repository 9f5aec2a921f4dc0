/// <summary>
/// Logika dialogoveho systemu
/// </summary>
/// <remarks>
/// IsDialogActive_HAX is set while a dialog runs and is false otherwise; plane objects drop pinch
/// clicks while it is set.
/// </remarks>
public class DialogSystemComponentLogic : ArchitectureComponentLogic
{
    private static bool _isDialogActive_HAX;

    /// <summary>
    /// Bezi dialog
    /// </summary>
    public static bool IsDialogActive_HAX
    {
        get { return _isDialogActive_HAX; }
        set { _isDialogActive_HAX = value; }
    }
}
