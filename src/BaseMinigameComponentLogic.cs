using UnityEngine;

/// <summary>
/// Bazova logika minihry
/// </summary>
/// <remarks>
/// A game ends once: the first CheckForEndgame that finds EndingCondition true marks it finished
/// and sends the end signal from this logic.
/// </remarks>
public abstract class BaseMinigameComponentLogic : GraphicArchitectureComponentLogic
{
    [SerializeField]
    private string _minigameEndedSignal = "minigameEnded";

    private bool _minigameFinished;

    /// <summary>The signal sent when a game ends; a minigame with a signal of its own overrides it.</summary>
    public virtual string MinigameEndedSignal
    {
        get { return _minigameEndedSignal; }
        set
        {
            if (value == null)
            {
                return;
            }
            _minigameEndedSignal = value;
        }
    }

    public bool MinigameFinished
    {
        get { return _minigameFinished; }
        private set { _minigameFinished = value; }
    }

    /// <summary>
    /// Zacne novu hru
    /// </summary>
    public virtual void StartNewMinigameGame()
    {
        MinigameFinished = false;
    }

    public abstract bool EndingCondition();

    public virtual void CheckForEndgame()
    {
        if (MinigameFinished)
        {
            return;
        }
        if (!EndingCondition())
        {
            return;
        }
        MinigameFinished = true;
        NewEvent(new SignalEvent(this, MinigameEndedSignal));
    }
}
