/// <summary>
/// Bazova udalost logiky
/// </summary>
/// <remarks>
/// Every logic event carries the logic that sent it.
/// </remarks>
public abstract class BaseLogicEvent
{
    private readonly ArchitectureComponentLogic _sender;

    protected BaseLogicEvent(ArchitectureComponentLogic sender)
    {
        _sender = sender;
    }

    public ArchitectureComponentLogic Sender
    {
        get { return _sender; }
    }
}
