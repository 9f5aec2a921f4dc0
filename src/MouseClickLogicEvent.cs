/// <summary>
/// Udalost kliknutia mysou
/// </summary>
public class MouseClickLogicEvent : BaseLogicEvent
{
    private readonly MouseClickType _clickType;

    /// <summary>
    /// The click type is fixed at construction and read back unchanged, while the sender is handed
    /// to the base event.
    /// </summary>
    public MouseClickLogicEvent(ArchitectureComponentLogic sender, MouseClickType clickType) : base(sender)
    {
        _clickType = clickType;
    }

    public MouseClickType ClickType
    {
        get { return _clickType; }
    }
}
