using UnityEngine;

/// <summary>
/// Bazovy logicky prikaz
/// </summary>
/// <remarks>
/// A node of the logic graph: started with its in slots, stepped each frame for OrderDuration
/// seconds, then finished with its out slots.
/// </remarks>
public abstract class BaseLogicOrder : ScriptableObject
{
    [SerializeField]
    private string _logicOrderID = string.Empty;

    [SerializeField]
    private NodeSlotsFlags _availableSignalsIN = NodeSlotsFlags.None;

    [SerializeField]
    private NodeSlotsFlags _availableSignalsOUT = NodeSlotsFlags.None;

    [SerializeField]
    private float _orderDuration;

    public string LogicOrderID
    {
        get { return _logicOrderID; }
        set { _logicOrderID = value; }
    }

    public NodeSlotsFlags AvailableSignalsIN
    {
        get { return _availableSignalsIN; }
        set { _availableSignalsIN = value; }
    }

    public NodeSlotsFlags AvailableSignalsOUT
    {
        get { return _availableSignalsOUT; }
        set { _availableSignalsOUT = value; }
    }

    /// <summary>
    /// Seconds the order runs; 0 finishes it at once.
    /// </summary>
    public float OrderDuration
    {
        get { return _orderDuration; }
        set { _orderDuration = Mathf.Max(0f, value); }
    }

    public virtual void InitialiseLogicOrder()
    {
    }

    public virtual void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
    }

    /// <summary>
    /// Krok prikazu v kazdom snimku
    /// </summary>
    public virtual void OrderExecutionUpdate(float timeElapsed)
    {
    }

    public virtual NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.None;
    }

    public abstract BaseLogicOrder MakeCopyOfLogicOrder();

    public virtual string GetHelpString()
    {
        return string.Empty;
    }
}
