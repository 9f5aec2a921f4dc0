using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using System.Linq;

/// <summary>
///  Logika komponenty ProgressionGamePart  <see cref="ProgressionGamePart"/>
/// </summary>
/// <remarks>
/// Predstavuje progresiu hry: grafy scen <see cref="SceneDefinitionGraph"/>, grafy podmienok <see cref="ConditionGraph"/> a stavove grafy <see cref="StateGraph"/>, ktore su pridane v unity editore.
/// Zabezpecuje ulozenie a nacitanie ich stavov.
    /// </remarks>
public class ProgressionGamePartLogic : GraphicArchitectureComponentLogic
{
    [SerializeField]
    private List<SceneDefinitionGraph> _sceneDefinitionGraphs;
    /// <summary>
    /// Grafy scen danej progresi hry.
    /// </summary>
    public List<SceneDefinitionGraph> SceneDefinitionGraphs
    {
        get {
            if(_sceneDefinitionGraphs == null)
            {
                _sceneDefinitionGraphs = new List<SceneDefinitionGraph>();
            }

            return _sceneDefinitionGraphs; }
        private set { _sceneDefinitionGraphs = value; }
    }

    [SerializeField]
    private List<ConditionGraph> _conditionGraphs;

    /// <summary>
    /// Grafy podmienok v hre.
    /// </summary>
    public List<ConditionGraph> ConditionGraphs
    {
        get {
            if(_conditionGraphs == null)
            {
                _conditionGraphs = new List<ConditionGraph>();
            }

            return _conditionGraphs; }
        private set { _conditionGraphs = value; }
    }

    [SerializeField]
    private List<StateGraph> _sceneStateGraphs;

    [SerializeField]
    private List<StateGraph> _otherStateGraphs;

	/// <summary>
	/// Stavove grafy scen.
	/// </summary>
    public List<StateGraph> SceneStateGraphs
    {
        get {
            if(_sceneStateGraphs == null)
            {
                _sceneStateGraphs = new List<StateGraph>();
            }
            return _sceneStateGraphs; }
        private set { _sceneStateGraphs = value; }
    }
	
	/// <summary>
	/// Ostatne stavove grafy.
	/// </summary>
    public List<StateGraph> OtherStateGraphs
    {
        get {
            if(_otherStateGraphs == null)
            {
                _otherStateGraphs = new List<StateGraph>();
            }
            return _otherStateGraphs; }
        private set { _otherStateGraphs = value; }
    }


    /// <summary>
    /// Nastavuje vsetky grafy na ich stav <see cref="StateGraph.InitState"/>
    /// </summary>
    /// <remarks>
    /// Ak nie je nastaveny InitState v danom objekte, tak nic nerestartuje
    /// </remarks>
    private void SetAllGraphsToInitState()
    {
        foreach (var sceneDefinitionGraph in SceneDefinitionGraphs)
        {
            // Empty list entries are skipped in every loop, so unassigned editor slots are
            // harmless.
            if (sceneDefinitionGraph == null) continue;
            sceneDefinitionGraph.SetSceneGraphToInitState();
        }
        foreach (var conditionGraph in ConditionGraphs)
        {
            if (conditionGraph == null) continue;
            conditionGraph.SetConditionGraphToInitState();
        }
        foreach (var stateGraph in SceneStateGraphs)
        {
            if (stateGraph == null) continue;
            stateGraph.SetStateGraphToInitState();
        }
        foreach (var stateGraph in OtherStateGraphs)
        {
            if (stateGraph == null) continue;
            stateGraph.SetStateGraphToInitState();
        }
    }

    /// <summary>
    /// Nacita odstate z stringu dataHolder a nastavi stavy grafov
    /// </summary>
    /// <param name="dataHolders">Data</param>
    public override void LoadObjectFromSavedData(string[] dataHolders)
    {
        // With no saved data, for example on a new profile, every graph starts from its initial
        // state.
        if (dataHolders == null)
        {
            SetAllGraphsToInitState();
            return;
        }
        // Saved strings are consumed in order: scene graphs, then condition graphs, scene state
        // graphs and other state graphs. Adding, removing or reordering graphs shifts the mapping
        // of old saves.
        int i = 0;
        try
        {
            foreach (var sceneDefinitionGraph in SceneDefinitionGraphs)
            {
                if (sceneDefinitionGraph == null) continue;
                // Null graphs use no slot, matching GetObjectDataForSaving, which also skips them.
                sceneDefinitionGraph.LoadObjectFromSavedData(dataHolders[i++]);
            }
            foreach (var conditionGraph in ConditionGraphs)
            {
                if (conditionGraph == null) continue;
                conditionGraph.LoadObjectFromSavedData(dataHolders[i++]);
            }
            foreach (var stateGraph in SceneStateGraphs)
            {
                if (stateGraph == null) continue;
                stateGraph.LoadObjectFromSavedData(dataHolders[i++]);
            }
            foreach (var stateGraph in OtherStateGraphs)
            {
                if (stateGraph == null) continue;
                stateGraph.LoadObjectFromSavedData(dataHolders[i++]);
            }
        }
        catch (Exception e)
        {
            Debug.Log("catch SetAllGraphsToInitState " + e.Message);
            SetAllGraphsToInitState();
        }
    }

    /// <summary>
    /// Ziska data ktore chceme ukladat
    /// </summary>
    /// <returns> Vrati pole stringov, ktore predstavuju ulozitelne data objektu</returns>
    public override string[] GetObjectDataForSaving()
    {
        // The capacity is only a hint; OtherStateGraphs are added as well.
        List<string> dataToReturn = new List<string>(SceneDefinitionGraphs.Count + ConditionGraphs.Count + SceneStateGraphs.Count);
        foreach (var sceneDefinitionGraph in SceneDefinitionGraphs)
        {
            if (sceneDefinitionGraph == null) continue;
            // Must follow the same order and null skipping as LoadObjectFromSavedData.
            dataToReturn.Add(sceneDefinitionGraph.GetObjectDataForSaving());
        }
        foreach (var conditionGraph in ConditionGraphs)
        {
            if (conditionGraph == null) continue;
            dataToReturn.Add(conditionGraph.GetObjectDataForSaving());
        }
        foreach (var stateGraph in SceneStateGraphs)
        {
            if (stateGraph == null) continue;
            dataToReturn.Add(stateGraph.GetObjectDataForSaving());
        }
        foreach (var stateGraph in OtherStateGraphs)
        {
            if (stateGraph == null) continue;
            dataToReturn.Add(stateGraph.GetObjectDataForSaving());
        }

        return dataToReturn.ToArray();
    }

}
