/// <summary>
/// Udalost ObjectLoaded
/// </summary>
public class ObjectLoadedLogicEvent : BaseLogicEvent
{
    public ObjectLoadedLogicEvent(ArchitectureComponentLogic sender) : base(sender)
    {
    }
}
