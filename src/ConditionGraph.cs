using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Graf podmienok
/// </summary>
/// <remarks>
/// Named conditions, each fulfilled or not; none is fulfilled at first. Its state is saved as the
/// names of the fulfilled conditions joined by commas.
/// </remarks>
public class ConditionGraph : ScriptableObject
{
    [SerializeField]
    private List<string> _conditions;

    [SerializeField]
    private List<string> _fulfilledConditions;

    /// <summary>
    /// Nazvy podmienok grafu
    /// </summary>
    public List<string> Conditions
    {
        get
        {
            if (_conditions == null)
            {
                _conditions = new List<string>();
            }
            return _conditions;
        }
    }

    /// <summary>
    /// Nazvy splnenych podmienok
    /// </summary>
    public List<string> FulfilledConditions
    {
        get
        {
            if (_fulfilledConditions == null)
            {
                _fulfilledConditions = new List<string>();
            }
            return _fulfilledConditions;
        }
    }

    /// <summary>
    /// Ziadna podmienka nie je splnena
    /// </summary>
    public void SetConditionGraphToInitState()
    {
        FulfilledConditions.Clear();
    }

    /// <summary>
    /// Vrati stav grafu: nazvy splnenych podmienok oddelene ciarkou
    /// </summary>
    public string GetObjectDataForSaving()
    {
        return string.Join(",", FulfilledConditions);
    }

    /// <summary>
    /// Nastavi splnene podmienky podla ulozenych nazvov
    /// </summary>
    /// <remarks>
    /// Throws when a name is not a condition of the graph.
    /// </remarks>
    public void LoadObjectFromSavedData(string data)
    {
        List<string> fulfilled = new List<string>();
        if (data != string.Empty)
        {
            foreach (var name in data.Split(','))
            {
                if (!Conditions.Contains(name))
                {
                    throw new FormatException("Unknown condition: " + name);
                }
                fulfilled.Add(name);
            }
        }
        FulfilledConditions.Clear();
        FulfilledConditions.AddRange(fulfilled);
    }
}
