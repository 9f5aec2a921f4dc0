/*
 * Fades a PlaneObjectVisual along an animation curve as a logic order. InitialiseLogicOrder copies
 * Duration into OrderDuration. The start sets alpha to curve(0), each frame sets it to
 * curve(elapsed / OrderDuration), and the finish sets curve(1) and returns slot S0.
 */
using UnityEngine;

/// <summary>
/// Zmena priehladnosti v case
/// </summary>
/// <remarks>
/// Made by GeneralCommands.CreateChangeAlphaLogicOrderOverTime: alpha is curve(elapsed / duration)
/// each frame and curve(1) at the end.
/// </remarks>
public class ChangeAlphaOverTimeLogicOrder : BaseLogicOrder
{
    public PlaneObjectVisual PlaneObjectVisual { get; set; }

    public float Duration { get; set; }

    public AnimationCurve AlphaCurve { get; set; }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        // The OrderDuration setter clamps a negative Duration to 0, and ArchitectureComponentLogic
        // then finishes the order right at its start.
        OrderDuration = Duration;
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        SetAlphaAtPhase(0f);
    }

    public override void OrderExecutionUpdate(float timeElapsed)
    {
        // Updates come only while elapsed is below OrderDuration, so this never divides by zero;
        // Duration 2 with 0.5 s elapsed gives phase 0.25.
        SetAlphaAtPhase(timeElapsed / OrderDuration);
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        SetAlphaAtPhase(1f);
        return NodeSlotsFlags.S0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // The copy shares the same visual and curve and gets its OrderDuration only when
        // InitialiseLogicOrder runs on it.
        ChangeAlphaOverTimeLogicOrder newOrder = ScriptableObject.CreateInstance<ChangeAlphaOverTimeLogicOrder>();
        newOrder.LogicOrderID = LogicOrderID;
        newOrder.PlaneObjectVisual = PlaneObjectVisual;
        newOrder.Duration = Duration;
        newOrder.AlphaCurve = AlphaCurve;
        return newOrder;
    }

    private void SetAlphaAtPhase(float phase)
    {
        if (AlphaCurve == null)
        {
            return;
        }
        GeneralCommands.SetAlpha(false, PlaneObjectVisual, AlphaCurve.Evaluate(phase));
    }
}
