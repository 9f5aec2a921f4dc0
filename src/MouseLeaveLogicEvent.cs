/// <summary>
/// Udalost MouseLeave
/// </summary>
public class MouseLeaveLogicEvent : BaseLogicEvent
{
    public MouseLeaveLogicEvent(ArchitectureComponentLogic sender) : base(sender)
    {
    }
}
