/// <summary>
/// Udalost s pomenovanym signalom
/// </summary>
public class SignalEvent : BaseLogicEvent
{
    private readonly string _signal;

    public SignalEvent(ArchitectureComponentLogic sender, string signal) : base(sender)
    {
        _signal = signal;
    }

    public string Signal
    {
        get { return _signal; }
    }

    /// <summary>
    /// A null signal prints as just "Signal: ", since string concatenation treats null as empty.
    /// </summary>
    public override string ToString()
    {
        return "Signal: " + Signal;
    }
}
