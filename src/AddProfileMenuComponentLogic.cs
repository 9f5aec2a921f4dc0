using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Logika pre komponentu z ktorej sa da prebrat meno vytvoreneho profilu.
/// Nastavuje sa prv Input field a hodnota ktora sa vysiela ked je stisnuta Enter klavesa.
/// </summary>
public class AddProfileMenuComponentLogic : WithGUIElementsComponentLogic
{

    /// <summary>
    /// Set once the text field has been given keyboard focus, so focus is forced only on the first
    /// GUI pass and the player can click away afterwards.
    /// </summary>
    private bool firstFocus;

    [SerializeField]
    private Vector2 _InputSize;
    /// <summary>
    /// Stred textfieldu
    /// </summary>
    public Vector2 InputCenter
    {
        get { return _InputCenter; }
        set { _InputCenter = value; }
    }
    [SerializeField]
    private Vector2 _InputCenter;

    /// <summary>
    /// Dlzka a hrubka textfieldu
    /// </summary>
    public Vector2 InputSize
    {
        get { return _InputSize; }
        set { _InputSize = value; }
    }
    
    [SerializeField]
    private BaseArchitectureComponent _onEnterSignalReceiver;
    /// <summary>
    /// Komponenta prijimajuca signal stiknutia klavesu Enter
    /// </summary>
    public BaseArchitectureComponent OnEnterSignalReceiver
    {
        get { return _onEnterSignalReceiver; }
        set { _onEnterSignalReceiver = value; }
    }

   
    [SerializeField]
    private string _onEnterSignal;
    /// <summary>
    /// Signal koterym sa ma hodnotou v texfielde oslovit <c>OnEnterSignalReceiver</c>.
    /// </summary>
    public string OnEnterSignal
    {
        get { return _onEnterSignal; }
        set { _onEnterSignal = value; }
    }

    private string _actualInputValue;
    /// <summary>
    /// Aktualna hodnota v Text Fielde
    /// </summary>
    public string ActualInputValue
    {
        get { return _actualInputValue; }
        private set { _actualInputValue = value; }
    }

    private Rect _inputFieldRext;

    /// <summary>
    /// Laziva inicializacia
    /// </summary>
    public override void Start()
    {
        // The base call sets GUI.color; keep it first so the rest of the drawing uses that color.
        base.Start(); // v blokovi nesmie byt logika

        ActualInputValue = string.Empty;
        // Scale factors from the 1280x768 reference layout; on a 1920x1080 screen this gives (1.5,
        // 1.40625, 1).
        scaling = new Vector3((float)Screen.width / 1280, (float)Screen.height / 768, 1f);
        // The rectangle is built once from center and size; later changes to InputCenter or
        // InputSize take effect only after Start runs again. Example: center (640, 400), size
        // (200, 30) gives a rect at (540, 385).
        _inputFieldRext = new Rect(InputCenter.x - InputSize.x / 2, InputCenter.y - InputSize.y / 2, InputSize.x, InputSize.y);
    }

    private Vector3 scaling;

    public override void Update()
    {
        base.Update();
       
        // Recomputed every frame so the menu keeps its proportions when the window is resized.
        scaling = new Vector3((float)Screen.width / 1280, (float)Screen.height / 768, 1f);
    }

    /// <summary>
    /// Vykreslenie komponenty
    /// </summary>
    public override void OnGUI()
    {
        base.OnGUI();

        // All following GUI calls are drawn in the 1280x768 reference space and scaled to the real
        // screen.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scaling);

        Event keyDownEvent = Event.current;

        // On the Enter key-down pass the text field is not drawn, so it disappears for that one
        // event.
        if (keyDownEvent.keyCode == KeyCode.Return && keyDownEvent.type == EventType.KeyDown)
        {
            if (OnEnterSignalReceiver != null)
            {
                // The receiver is looked up again by its ID in the current scene, and the signal
                // goes only to the instance found there.
                BaseArchitectureComponent sceneReceiver = GeneralCommands.Get_BaseArchitectureComponent_FromScene((OnEnterSignalReceiver).ArchitectureComponentID);
                if (sceneReceiver != null)
                {
                    sceneReceiver.ArchitectureComponentLogic.NewEvent(new SignalEvent(this, OnEnterSignal));
                }
            }
        }
        else
        {
            GUI.SetNextControlName("InputTextField");
            // The maximum length of 10 caps the profile name at ten characters.
            ActualInputValue = GUI.TextField(_inputFieldRext, ActualInputValue, 10);

            if (!firstFocus)
            {
                GUI.FocusControl("InputTextField");
                firstFocus = true;
            }
        }
    }
}
