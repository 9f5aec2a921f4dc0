/// <summary>
/// Udalost MouseEnter
/// </summary>
public class MouseEnterLogicEvent : BaseLogicEvent
{
    public MouseEnterLogicEvent(ArchitectureComponentLogic sender) : base(sender)
    {
    }
}
