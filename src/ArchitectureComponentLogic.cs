using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logicka polovica komponenty architektury
/// </summary>
/// <remarks>
/// Hands the component's events to its listeners and runs logic orders over frames.
/// </remarks>
public class ArchitectureComponentLogic : MonoBehaviour
{
    public delegate void LogicEventHandler(BaseLogicEvent logicEvent);

    public delegate void LogicOrderFinishedHandler(BaseLogicOrder logicOrder, NodeSlotsFlags signalOUTFlags);

    /// <summary>
    /// Every event of the logic reaches its listeners here.
    /// </summary>
    public event LogicEventHandler LogicEventRaised;

    /// <summary>
    /// The out slots of each finished logic order reach the listeners here.
    /// </summary>
    public event LogicOrderFinishedHandler LogicOrderFinished;

    [SerializeField]
    private string _architectureComponentID = ArchitectureConstants.DefaultComponentID;

    [SerializeField]
    private int _architectureComponentIDIndex = ArchitectureConstants.DefaultIDI;

    [SerializeField]
    private bool _allowMultipleInstances;

    /// <summary>
    /// Running orders with the seconds elapsed since their start.
    /// </summary>
    private readonly List<KeyValuePair<BaseLogicOrder, float>> _runningOrders = new List<KeyValuePair<BaseLogicOrder, float>>();

    public string ArchitectureComponentID
    {
        get { return _architectureComponentID; }
        set { _architectureComponentID = value; }
    }

    public int ArchitectureComponentIDIndex
    {
        get { return _architectureComponentIDIndex; }
        set { _architectureComponentIDIndex = value; }
    }

    public bool AllowMultipleInstances
    {
        get { return _allowMultipleInstances; }
        set { _allowMultipleInstances = value; }
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // A snapshot, since a finishing order may start another one.
        List<KeyValuePair<BaseLogicOrder, float>> running = new List<KeyValuePair<BaseLogicOrder, float>>(_runningOrders);
        _runningOrders.Clear();
        foreach (KeyValuePair<BaseLogicOrder, float> entry in running)
        {
            float elapsed = entry.Value + Time.deltaTime;
            if (elapsed >= entry.Key.OrderDuration)
            {
                FinishLogicOrder(entry.Key);
            }
            else
            {
                entry.Key.OrderExecutionUpdate(elapsed);
                _runningOrders.Add(new KeyValuePair<BaseLogicOrder, float>(entry.Key, elapsed));
            }
        }
    }

    /// <summary>
    /// Nacita ulozene data
    /// </summary>
    public virtual void LoadObjectFromSavedData(string[] dataHolders)
    {
    }

    /// <summary>
    /// Data na ulozenie
    /// </summary>
    public virtual string[] GetObjectDataForSaving()
    {
        return new string[0];
    }

    public virtual void NewEvent(BaseLogicEvent logicEvent)
    {
        if (LogicEventRaised != null)
        {
            LogicEventRaised(logicEvent);
        }
    }

    /// <summary>
    /// Spusti kopiu logickeho prikazu
    /// </summary>
    public void ExecuteLogicOrder(BaseLogicOrder logicOrder, NodeSlotsFlags signalINFlags)
    {
        if (logicOrder == null)
        {
            return;
        }
        BaseLogicOrder order = logicOrder.MakeCopyOfLogicOrder();
        order.InitialiseLogicOrder();
        order.OrderExecutionStart(Time.time, signalINFlags, this);
        if (order.OrderDuration <= 0f)
        {
            FinishLogicOrder(order);
            return;
        }
        _runningOrders.Add(new KeyValuePair<BaseLogicOrder, float>(order, 0f));
    }

    private void FinishLogicOrder(BaseLogicOrder order)
    {
        NodeSlotsFlags signalOUTFlags = order.OrderExecutionFinish();
        if (LogicOrderFinished != null)
        {
            LogicOrderFinished(order, signalOUTFlags);
        }
    }
}
