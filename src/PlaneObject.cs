/*
 * Scene component for a clickable plane: it keeps a BoxCollider matched to the layer's size and
 * coordinate offset, or to a custom size and offset, and turns the collider on only while the
 * layer is enabled, collision detection is on and the object is enabled. Setters that affect those
 * values re-apply the collider's enabled state, size or centre straight away. Mouse clicks, enters
 * and leaves become logic events passed to ArchitectureComponentLogic, and when pinch detection is
 * on at Start a right click from InputManager becomes a pinch click. In the editor, gizmos draw
 * the collider box in yellow when active and in grey when detection is on but the collider is
 * switched off.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(PlaneObjectLayerSystem))]
[RequireComponent(typeof(GraphicArchitectureComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/EmptyPlaneObject")]
public class PlaneObject : BaseLayerComponent
{

	#region PRIVATE VARAIBLES
	
	[SerializeField]
	private bool _collisionDetection;
	[SerializeField]
    private bool _pinchDetection;
    [SerializeField]
    private bool _planeObjectHidden;
    [SerializeField]
    private bool _customizedBoxCollider;
    [SerializeField]
    private bool _clickThrough = true;
    [SerializeField]
    private bool _planeObjectEnabled = true;
    [SerializeField]
    private Vector2 _customBoxColliderSize = new Vector2(10, 10);
    [SerializeField]
    private Vector2 _customBoxColliderOffset = Vector2.zero;

	#endregion PRIVATE VARIABLES

    #region PUBLIC PROPERTIES

    /// <summary>
    /// Stored only; unlike the enabled flags it does not change the collider.
    /// </summary>
    public virtual bool PlaneObjectHidden
    {
        get { return _planeObjectHidden; }
        set { _planeObjectHidden = value; }
    }
    public virtual bool PlaneObjectEnabled
    {
        get { return _planeObjectEnabled; }
        set { _planeObjectEnabled = value; collider.enabled = GetCorrectColliderEnabledValue(); }
    }
    public override Vector2 LayerComponentSize
    {
        get
        {
            return base.LayerComponentSize;
        }
        set
        {
            base.LayerComponentSize = value;
            RefreshColliderSize();
        }
    }

    /// <summary>
    /// The box is flat (z 0) and takes either the custom size or the layer size: with custom off
    /// and LayerComponentSize (8, 4) the size is (8, 4, 0).
    /// </summary>
    protected virtual void RefreshColliderSize()
    {
        ((BoxCollider)collider).size = new Vector3(CustomizedBoxCollider ? CustomBoxColliderSize.x : LayerComponentSize.x, 
                                                    CustomizedBoxCollider ? CustomBoxColliderSize.y : LayerComponentSize.y, 
                                                    0);
    }
    /// <summary>
    /// The centre is the negated coordinate offset plus the custom offset when customized: offset
    /// (2, 1) with custom offset (1, 0) gives (-1, -1, 0); with custom off it is (-2, -1, 0).
    /// </summary>
    private void RefreshColliderCenter()
    {
        ((BoxCollider)collider).center = new Vector3(-LayerComponentCoordOffset.x + (CustomizedBoxCollider ? CustomBoxColliderOffset.x : 0),
                                                        -LayerComponentCoordOffset.y + (CustomizedBoxCollider ? CustomBoxColliderOffset.y : 0), 
                                                        0);
    }
    public virtual bool CollisionDetection
    {
        get
        {
            return _collisionDetection;
        }
        set
        {
            _collisionDetection = value;
            collider.enabled = GetCorrectColliderEnabledValue();
        }
    }
    public virtual bool PinchDetection
    {
        get
        {
            return _pinchDetection;
        }
        set
        {
            _pinchDetection = value;
        }
    }
    public virtual bool ClickThrough
    {
        get
        {
            return _clickThrough;
        }
        set
        {
            _clickThrough = value;
        }
    }
    public override bool LayerEnabled
    {
        get
        {
            return base.LayerEnabled;
        }
        set
        {
            base.LayerEnabled = value;
            collider.enabled = GetCorrectColliderEnabledValue();
        }
    }
    public override Vector2 LayerComponentCoordOffset
    {
        get
        {
            return base.LayerComponentCoordOffset;
        }
        set
        {
            base.LayerComponentCoordOffset = value;
            RefreshColliderCenter();
        }
    }
    /// <summary>
    /// Changing this switch by itself does not resize or move the box; the new choice takes effect
    /// at the next RefreshColliderSize or RefreshColliderCenter, as run by the size and offset
    /// setters.
    /// </summary>
    public virtual bool CustomizedBoxCollider
    {
        get { return _customizedBoxCollider; }
        set
        {
            _customizedBoxCollider = value;
        }
    }
    public virtual Vector2 CustomBoxColliderSize
    {
        get { return _customBoxColliderSize; }
        set
        {
            _customBoxColliderSize = value;
            RefreshColliderSize();
        }
    }
    public virtual Vector2 CustomBoxColliderOffset
    {
        get { return _customBoxColliderOffset; }
        set
        {
            _customBoxColliderOffset = value;
            RefreshColliderCenter();
        }
    }

    #endregion PUBLIC PROPERTIES

    #region UNITY METHODS

    public virtual void OnDrawGizmos()
    {
        // The matrices apply the collider offset first, then the object's rotation, then its world
        // position; transform scale is left out, so the wire box shows the collider's own size,
        // not the scaled one.
        Matrix4x4 offsetMatrix = Matrix4x4.TRS(-LayerComponentCoordOffset + (CustomizedBoxCollider ? CustomBoxColliderOffset : Vector2.zero), Quaternion.identity, Vector3.one);
        Matrix4x4 rotationMatrix = Matrix4x4.TRS(Vector3.zero, transform.rotation, Vector3.one);
        Matrix4x4 positionMatrix = Matrix4x4.TRS(transform.position, Quaternion.identity, Vector3.one);
        // Nothing is drawn while CollisionDetection is off; grey marks detection on but the
        // collider disabled by LayerEnabled or PlaneObjectEnabled.
        if (CollisionDetection && GetCorrectColliderEnabledValue())
        {
            Gizmos.matrix = positionMatrix * rotationMatrix * offsetMatrix; 
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireCube(Vector3.zero, ((BoxCollider)collider).size);
        }
        if (CollisionDetection && !GetCorrectColliderEnabledValue())
        {
            Gizmos.matrix = positionMatrix * rotationMatrix * offsetMatrix; 
            Gizmos.color = Color.grey;
            Gizmos.DrawWireCube(Vector3.zero, ((BoxCollider)collider).size);
        }
    }
	
	protected override void Start ()
	{
        base.Start();
		// Whether to subscribe is decided once, here. OnDestroy always unsubscribes.
		if (PinchDetection)
		{
			InputManager.Instance.RightClicked += Input_RightClicked;
		}
	}

    private void Input_RightClicked()
    {
        // Right clicks are dropped while mouse input is off, a dialog is open or the MainMenu
        // level is loaded; the rest reach the logic as a Pinch click.
        if (!GameVisualisationManager.Instance.MouseInputEnabled)
        {
            return;
        }
        if (DialogSystemComponentLogic.IsDialogActive_HAX)
        {
            return;
        }
        if (Application.loadedLevelName == "MainMenu")
        {
            return;
        }
        MouseClick(MouseClickType.Pinch);
    }

    protected override void OnDestroy()
    {
        // Unsubscribing is skipped when the input manager instance is already gone. It does not
        // depend on PinchDetection, which may have been switched off since Start.
        if (!InputManager.InstanceIsNull())
            InputManager.Instance.RightClicked -= Input_RightClicked;
        base.OnDestroy();
    }
    #endregion UNITY METHODS

    #region PRIVATE METHODS

    protected virtual bool GetCorrectColliderEnabledValue()
    {
        // The collider is on only when all three flags hold: LayerEnabled false gives false, then
        // CollisionDetection false gives false, and otherwise the result is PlaneObjectEnabled.
        bool returned = LayerEnabled ? CollisionDetection : false;
        return returned ? PlaneObjectEnabled : returned;
    }

	#endregion PRIVATE METHODS
	
	#region PUBLIC METHODS
	
	/// <summary>
	/// The answer comes from CollisionDetection alone, whatever point is passed.
	/// </summary>
	public virtual bool CollisionOccured(Vector3 worldPointOfCollision)
	{
		if (!CollisionDetection)
		{
			return false;	
		}
		return true;
	}
	
	/// <summary>
	/// Each mouse method wraps the input in a new event object and passes it to
	/// ArchitectureComponentLogic.NewEvent; this component keeps no click state of its own.
	/// </summary>
	public virtual void MouseClick(MouseClickType type)
	{
        ArchitectureComponentLogic.NewEvent(new MouseClickLogicEvent(ArchitectureComponentLogic, type));
	}
	
	public virtual void MouseEnter()
	{
        ArchitectureComponentLogic.NewEvent(new MouseEnterLogicEvent(ArchitectureComponentLogic));
	}
	
	public virtual void MouseLeave()
	{
        ArchitectureComponentLogic.NewEvent(new MouseLeaveLogicEvent(ArchitectureComponentLogic));
	}
	#endregion PUBLIC METHODS
	
}
