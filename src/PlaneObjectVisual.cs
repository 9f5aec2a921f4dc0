/*
 * Abstract base that keeps a plane object's visual state (alpha, scale, tint, visibility, size and
 * pivot offset) and passes each change on to a BasePlaneObjectControll found on this object or its
 * children. Each setter first stores or clamps the value, then forwards it only if a controller
 * exists, so the object still works without one. ObjectControll looks the controller up on first
 * use. Start sends the stored tint once, and Update reassigns alpha, scale and tint every frame
 * while Animated, so the current field values reach the controller. The shader property methods
 * pass straight through and return fixed defaults when there is no controller.
 */
using UnityEngine;

/// <summary>
/// Базовый класс для всех объектов внутри размещения для которых может быть сформирован видимый ViewObject.
/// Объекты формируют специализированные объекты с визуальным отображением: PlaneObject.
/// Контроллер объекта BasePlaneObjectControll содержит ссылку на ItemBase
/// </summary>
public abstract class PlaneObjectVisual : PlaneObject
{
	// Ссылка на контроллер объекта плоскости.
	[SerializeField] 
	private BasePlaneObjectControll _objectControll;
	
	// Прозрачность объекта плоскости.
	[SerializeField] 
	private float _planeObjectAlpha = 1f; 

	/// <summary>
	/// Per-axis factor applied to LayerComponentSize, both for the controller's size and for the
	/// box collider; the setter keeps each axis at zero or above.
	/// </summary>
	[SerializeField] 
	private Vector2 _planeObjectScale = Vector2.one;

	[SerializeField]
	private Color _tintColor = Color.white; // Цвет наложения на объект плоскости.

	public BasePlaneObjectControll ObjectControll
	{
		get 
		{
			// While no controller is found, the field stays null, so every access repeats the
			// search and logs the error again.
			if (_objectControll == null)
			{
				FindObjectControll();
			}
			return _objectControll;
		} 
		private set 
		{
			_objectControll = value;
		} 
	}

	public override bool LayerVisible
	{
		get
		{
			return base.LayerVisible;
		}
		set
		{
			base.LayerVisible = value;
			// The controller gets the combined result of GetCorrectHiddenValue, not the raw value,
			// so this setter and PlaneObjectHidden always send the same rule.
			if (ObjectControll != null)
			{
				ObjectControll.NewHiddenValue(GetCorrectHiddenValue());
			}
		}
	}

	public override bool PlaneObjectHidden
	{
		get { return base.PlaneObjectHidden; }
		set
		{
			base.PlaneObjectHidden = value;
			if (ObjectControll != null)
			{
				ObjectControll.NewHiddenValue(GetCorrectHiddenValue());
			}
		}
	}

	public virtual float PlaneObjectAlpha
	{
		get { return _planeObjectAlpha; } 
		set
		{
			// Clamp01 keeps alpha in [0, 1]: 1.4 becomes 1 and -0.2 becomes 0.
			_planeObjectAlpha = Mathf.Clamp01(value);
			if (ObjectControll != null)
			{
				ObjectControll.NewAlpha(_planeObjectAlpha, LayerSystemCache.NowInScene);
			}
		}
	}

	public Vector2 PlaneObjectScale
	{
		get { return _planeObjectScale; }
		set
		{
			// A negative axis becomes 0, for example (-2, 3) is stored as (0, 3). The collider is
			// refreshed even when there is no controller.
			_planeObjectScale = new Vector2(Mathf.Max(0f, value.x), Mathf.Max(0f, value.y));
			if (ObjectControll != null)
			{
				ObjectControll.NewLayerSize(LayerComponentSize, _planeObjectScale);
			}

			RefreshColliderSize();
		}
	}

	/// <summary>
	/// The collider gets zero depth. On each axis a custom size wins; otherwise it is size times
	/// scale, so size (4, 2) with scale (0.5, 1) gives (2, 2, 0). The cast needs the collider to be
	/// a BoxCollider.
	/// </summary>
	protected override void RefreshColliderSize()
	{
		((BoxCollider)collider).size = new Vector3(CustomizedBoxCollider ? CustomBoxColliderSize.x : base.LayerComponentSize.x * PlaneObjectScale.x,
		                                CustomizedBoxCollider ? CustomBoxColliderSize.y : base.LayerComponentSize.y * PlaneObjectScale.y, 0f);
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
			if (ObjectControll != null)
			{
				// The new size is sent together with the current scale, because the controller
				// multiplies the two.
				ObjectControll.NewLayerSize(value, PlaneObjectScale);
			}
		}
	}

	public override Vector2 LayerComponentCoordOffset
	{
		get { return base.LayerComponentCoordOffset; }
		set
		{
			base.LayerComponentCoordOffset = value;
			if (ObjectControll != null)
			{
				ObjectControll.NewPivotOffset(value);
			}
		}
	}

	public virtual Color TintColor
	{
		get { return _tintColor; } 
		set 
		{
			_tintColor = value;
			if (ObjectControll != null)
			{
				ObjectControll.NewTintColor(_tintColor, LayerSystemCache.NowInScene);
			}
		} 
	}

	protected override void Start ()
	{
		base.Start();

		// Assigning the tint to itself runs the setter, which sends the serialized tint to the
		// controller at start.
		TintColor = TintColor;
	}

	protected override void Update()
	{
		base.Update();

		// Reassigning these values runs their setters, so each frame the current field values are
		// clamped again and forwarded.
		if (Animated)
		{
			PlaneObjectAlpha = PlaneObjectAlpha;
			PlaneObjectScale = PlaneObjectScale;
			TintColor = TintColor;
		}
	}

	protected virtual bool GetCorrectHiddenValue()
	{
		// A hidden layer hides the object whatever its own flag is. Otherwise the object's own
		// PlaneObjectHidden decides.
		if (!LayerVisible) return true;

		return PlaneObjectHidden;
	}
	
	// Поиск и установка родительской ссылки
	public void FindObjectControll()
	{
		// GetComponentInChildren also searches this game object itself, not only its children.
		_objectControll = GetComponentInChildren<BasePlaneObjectControll>();
		
		if (_objectControll == null)
		{
			Debug.LogError("Plane object: " + ArchitectureComponentID + " has no ObjectControll in children nodes!");
			return;
		}
	}

	public virtual void SetShaderColorProperty(string colorPropertyName, Color colorValue)
	{
		if (ObjectControll != null)
		{
			// Each shader setter passes NowInScene on to the controller and does nothing when
			// there is no controller.
			ObjectControll.SetShaderColorProperty(colorPropertyName, colorValue, LayerSystemCache.NowInScene);
		}
	}

	public virtual void SetShaderFloatProperty(string floatPropertyName, float floatValue)
	{
		if (ObjectControll != null)
		{
			ObjectControll.SetShaderFloatProperty(floatPropertyName, floatValue, LayerSystemCache.NowInScene);
		}
	}

	public virtual void SetShaderTextureProperty(string texturePropertyName, Texture textureValue)
	{
		if (ObjectControll != null)
		{
			ObjectControll.SetShaderTextureProperty(texturePropertyName, textureValue, LayerSystemCache.NowInScene);
		}
	}

	public virtual void SetShaderVectorProperty(string vectorPropertyName, Vector4 vectorValue)
	{
		if (ObjectControll != null)
		{
			ObjectControll.SetShaderVectorProperty(vectorPropertyName, vectorValue, LayerSystemCache.NowInScene);
		}
	}

	public virtual Color GetShaderColorProperty(string colorPropertyName)
	{
		if (ObjectControll != null)
		{
			return ObjectControll.GetShaderColorProperty(colorPropertyName, LayerSystemCache.NowInScene);
		}

		// Without a controller, the getters fall back to white, 0 and the zero vector.
		return Color.white;
	}

	public virtual float GetShaderFloatProperty(string floatPropertyName)
	{
		if (ObjectControll != null)
		{
			return ObjectControll.GetShaderFloatProperty(floatPropertyName, LayerSystemCache.NowInScene);
		}

		return 0f;
	}

	public virtual Vector4 GetShaderVectorProperty(string vectorPropertyName)
	{
		if (ObjectControll != null)
		{
			return ObjectControll.GetShaderVectorProperty(vectorPropertyName, LayerSystemCache.NowInScene);
		}

		return Vector4.zero;
	}
}
