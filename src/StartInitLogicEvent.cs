/// <summary>
/// Udalost StartInit
/// </summary>
public class StartInitLogicEvent : BaseLogicEvent
{
    public StartInitLogicEvent(ArchitectureComponentLogic sender) : base(sender)
    {
    }
}
