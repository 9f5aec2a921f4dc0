using UnityEngine;
using System;
using System.CodeDom;
using System.Xml.Serialization;

/// <summary>
/// Zakladny element architekturz "hra"
/// </summary>
/// <remarks>
/// Bazova trieda definujuca zakladne prvky architekturz kompontentov.
/// </remarks>
[Serializable]
[RequireComponent (typeof (ArchitectureComponentLogic))]
public abstract class BaseArchitectureComponent : MonoBehaviour
{
    /// <summary>
    /// Nastavenie instiancie
    /// </summary>
    [SerializeField]
    private bool _allowMultipleInstances;

    /// <summary>
    /// Indikator instancie, ak je viacnasobna komponenta
    /// </summary>
    [SerializeField]
    private int _architectureComponentIDIndex;

    /// <summary>
    /// Upresnenie komponenty
    /// </summary>
    [SerializeField]
    private string _instanceSign = string.Empty;

    /// <summary>
    /// Identifikacne cislo komponenty - grafu instnacie pattern
    /// </summary>
    [SerializeField]
    private string _architectureComponentID = ArchitectureConstants.DefaultComponentID;
    
    /// <summary>
    /// Poznamka k Komponente
    /// </summary>
    [SerializeField]
    private string _note = string.Empty;

    /// <summary>
    /// Flag ci sa ma aplikovat ci neaplikovat nahratie a ulozenie komponenty
    /// </summary>
    [SerializeField]
    private bool _performSaveAndLoad = false;

    /// <summary>
    /// Flag ci sa ma vysielat "sceneInit" signal po nahratie komponenty
    /// </summary>
    private bool _sceneInitOnStartFlag = false;

    /// <summary>
    /// Flag ci sa ma vysielat "sceneInit" signal po nahratie komponenty
    /// </summary>
    public bool SceneInitOnStartFlag
    {
        get { return _sceneInitOnStartFlag; }
        set { _sceneInitOnStartFlag = value; }
    }

    /// <summary>
    /// Flag ci sa ma aplikovat ci neaplikovat nahratie a ulozenie komponenty
    /// </summary>
    public bool PerformSaveAndLoad
    {
        get { return _performSaveAndLoad; }
        set { _performSaveAndLoad = value; }
    }

    /// <summary>
    /// Poznamka k Komponente.
    /// </summary>
    public string Note {
        get { return _note; }
        set {
            // Null is ignored, so Note is never null.
            if (value == null)
            {
                return;
            }
            _note = value;
        }
    }

    private ArchitectureComponentLogic _architectureComponentLogicCache;

    /// <summary>
    /// Identifikacia komponentu
    /// </summary>
    public ArchitectureComponentLogic ArchitectureComponentLogic
    {
        get {
            if (_architectureComponentLogicCache == null)
            {
                // Cached after the first lookup; RequireComponent ensures the logic exists.
                _architectureComponentLogicCache = this.GetComponent<ArchitectureComponentLogic>();
            }
            return _architectureComponentLogicCache;
        }
    }

    /// <summary>
    /// Identifikacne cislo komponenty
    /// </summary>
    public string ArchitectureComponentID
    {
        get { return _architectureComponentID; }
        set {
            // Null or empty IDs are ignored, keeping the last valid ID, which is also used as the
            // save key.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            _architectureComponentID = value;
            // The ID is mirrored to the logic so both halves report the same identity.
            ArchitectureComponentLogic.ArchitectureComponentID = value;
        }
    }

    public string ArchitectureComponentIDWithIDI
    {
        get
        {
            // Example: ID "Menu" with index 2 gives "Menu[2]".
            return _architectureComponentID + "[" + _architectureComponentIDIndex + "]";
        }
    }

    public string ArchitectureComponentIDI
    {
        get
        {
            return "[" + _architectureComponentIDIndex + "]";
        }
    }

    /// <summary>
    /// Indikator instanicie ArchitectureComponentID
    /// </summary>
    public int ArchitectureComponentIDIndex
    {
        get { return _architectureComponentIDIndex; }
        set {
            _architectureComponentIDIndex = value;
            ArchitectureComponentLogic.ArchitectureComponentIDIndex = value;
        }
    }

    /// <summary>
    /// Upresnenie komponenty
    /// </summary>
    public string InstanceSign {
        get { return _instanceSign; }
        set {
            if(value == null)
            {
                return;
            }
            _instanceSign = value;
        }
    }

    /// <summary>
    /// Nastavenie instiancie
    /// </summary>
    public bool AllowMultipleInstances
    {
        get { return _allowMultipleInstances; }
        set {
            _allowMultipleInstances = value;
            ArchitectureComponentLogic.AllowMultipleInstances = value;
        }
    }

    /// <summary>
    /// MonoBehavior metoda Update
    /// </summary>
    protected virtual void Update()
    {
    }

    /// <summary>
    /// MonoBehavior metoda Awake
    /// </summary>
    protected virtual void Awake()
    {
        // Registration happens in Awake, so the component can be found before any Start runs.
        ComponentManager.RegisterAnyObject(this);

        // Copies serialized editor values to the logic; the logic must not rely on its own copies
        // before this.
        ArchitectureComponentLogic.ArchitectureComponentID = ArchitectureComponentID;
        ArchitectureComponentLogic.AllowMultipleInstances = AllowMultipleInstances;
        ArchitectureComponentLogic.ArchitectureComponentIDIndex = ArchitectureComponentIDIndex;
    }

    protected virtual void Start()
    {
        // Load happens before StartInit, so start handlers see the restored state.
        if (PerformSaveAndLoad)
        {
            LoadFromFile();
            ArchitectureComponentLogic.NewEvent(new ObjectLoadedLogicEvent(ArchitectureComponentLogic));
        }

        ArchitectureComponentLogic.NewEvent(new StartInitLogicEvent(ArchitectureComponentLogic));

        if (SceneInitOnStartFlag)
        {
            ArchitectureComponentLogic.NewEvent(new SignalEvent(ArchitectureComponentLogic, "sceneInit"));
            // Cleared after sending, so "sceneInit" fires at most once per request.
            SceneInitOnStartFlag = false;
        }
    }

    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Nacita data danej komponenty
    /// </summary>
    public virtual void LoadFromFile()
    {
        // Components with multiple instances are never saved or loaded, since they all share one
        // ID key.
        if(AllowMultipleInstances)
        {
            return;
        }
        if(!PerformSaveAndLoad)
        {
            return;
        }
        if(! Application.isPlaying)
        {
            return;
        }

        // The ID is the storage key; components with the same ID share saved data.
        LoadObjectFromSavedData(MonoSingleton<ProfileManager>.Instance.LoadObjectData(ArchitectureComponentID));
    }

    /// <summary>
    /// Uklada data danej komponenty
    /// </summary>
    public virtual void SaveToFile ()
    {
        if(AllowMultipleInstances)
        {
            return;
        }

        if(!PerformSaveAndLoad)
        {
            return;
        }

        if(!Application.isPlaying)
        {
            return;
        }

        MonoSingleton<ProfileManager>.Instance.SaveObjectData(ArchitectureComponentID, GetObjectDataForSaving());
    }

    /// <summary>
    /// Nacitavacia metoda
    /// </summary>
    /// <param name="dataHolders">Data</param>
    protected virtual void LoadObjectFromSavedData(string[] dataHolders)
    {
        ArchitectureComponentLogic.LoadObjectFromSavedData(dataHolders);
    }

    /// <summary>
    /// Vrati data ukladaneho objektu ako pole stringov
    /// </summary>
    /// <returns>Data</returns>
    protected virtual string[] GetObjectDataForSaving()
    {
        return ArchitectureComponentLogic.GetObjectDataForSaving();
    }
    
    public override string ToString()
    {
        return "Component ID: " + ArchitectureComponentID;
    }
}
