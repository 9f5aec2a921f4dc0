using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Stavovy graf
/// </summary>
/// <remarks>
/// Named states, the one the graph starts in and the one it is in now. Its state is saved as the
/// current state's name, an empty string when there is none.
/// </remarks>
public class StateGraph : ScriptableObject
{
    [SerializeField]
    private List<string> _states;

    [SerializeField]
    private string _initState;

    [SerializeField]
    private string _currentState;

    /// <summary>
    /// Nazvy stavov grafu
    /// </summary>
    public List<string> States
    {
        get
        {
            if (_states == null)
            {
                _states = new List<string>();
            }
            return _states;
        }
    }

    /// <summary>
    /// Pociatocny stav; null or empty when unset
    /// </summary>
    public string InitState
    {
        get { return _initState; }
        set { _initState = value; }
    }

    /// <summary>
    /// Aktualny stav
    /// </summary>
    public string CurrentState
    {
        get { return _currentState; }
        set { _currentState = value; }
    }

    /// <summary>
    /// Nastavi aktualny stav na InitState; with InitState unset the state stays as it is.
    /// </summary>
    public void SetStateGraphToInitState()
    {
        if (string.IsNullOrEmpty(InitState))
        {
            return;
        }
        CurrentState = InitState;
    }

    /// <summary>
    /// Vrati stav grafu: nazov aktualneho stavu
    /// </summary>
    public string GetObjectDataForSaving()
    {
        return CurrentState ?? string.Empty;
    }

    /// <summary>
    /// Nastavi aktualny stav podla nazvu
    /// </summary>
    /// <remarks>
    /// Throws when the name is not a state of the graph.
    /// </remarks>
    public void LoadObjectFromSavedData(string data)
    {
        if (data == string.Empty)
        {
            CurrentState = null;
            return;
        }
        if (!States.Contains(data))
        {
            throw new FormatException("Unknown state: " + data);
        }
        CurrentState = data;
    }
}
