using UnityEngine;

/// <summary>
/// Класс для работы с текстурируемыми объектами. Позиция объекта задаётся кодом при выполнении. Размер объекта подбирается автоматически.
/// </summary>
[System.Serializable]
public class PlaneTextureObject : PlaneObjectVisual
{
	// Минимальный альфаканал текстуры для использования в качестве маски колижна
	[SerializeField]
	private float _minAlphaForCollision;

	// Растяжение текстуры по координатам [Ось x - [0, 1], Ось y - [0, 1]]
	[SerializeField]
	private Vector2 _textureTiling = Vector2.one;	

	// Смещение текстуры относительно уточки привязки по координатам [Ось x - [0, 1], Ось y - [0, 1]]
	[SerializeField]
	private Vector2 _textureOffset = Vector2.zero;

	// Getters/Setters
	
	protected override void Start()
	{
		// After base setup, the serialized tiling and offset are pushed through their setters.
		base.Start();

		//Инициализация основных параметров текстуры
		TextureTiling = TextureTiling;
		TextureOffset = TextureOffset;
	}

	// Минимальный альфаканал текстуры для использования в качестве маски колижна
	public virtual float MinAlphaForCollision
	{
		get { return _minAlphaForCollision; } 
		// Clamped to [0,1]. Zero turns off the alpha test in CollisionOccured.
		set { _minAlphaForCollision = Mathf.Clamp01(value); } 
	}

	// Смещение текстуры относительно уточки привязки по координатам [Ось x - [0, 1], Ось y - [0, 1]]
	public virtual Vector2 TextureOffset
	{
		get { return _textureOffset; } 
		set
		{ 
			_textureOffset = value;

			if (ObjectControll is PlaneTextureObjectControll)
			{
				((PlaneTextureObjectControll)ObjectControll).NewTextureOffset(value, LayerSystemCache.NowInScene);
			}
		} 
	}

	// Растяжение текстуры по координатам [Ось x - [0, 1], Ось y - [0, 1]]
	public virtual Vector2 TextureTiling
	{
		get { return _textureTiling; } 
		set
		{ 
			_textureTiling = value; 

			if (ObjectControll is PlaneTextureObjectControll)
			{
				((PlaneTextureObjectControll)ObjectControll).NewTextureTiling(value, LayerSystemCache.NowInScene);
			}
		} 
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();

		if (Animated)
		{
			TextureOffset = TextureOffset;
			TextureTiling = TextureTiling;
		}
	}

	private Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle) { 	
		return angle * (point - pivot) + pivot;
	}

	public override bool CollisionOccured(Vector3 worldPointOfCollision)
	{
		// A custom box collider or a zero threshold uses the base collider test. Only otherwise is
		// texture alpha sampled.
		if (CustomizedBoxCollider)
		{
			return base.CollisionOccured(worldPointOfCollision);
		}

		if (MinAlphaForCollision == 0f)
		{
			return base.CollisionOccured(worldPointOfCollision);
		}
        
      
		// Undoes the object's rotation around its position so the point lies in the unrotated
		// plane.
		Vector3 newPoint = RotateAroundPoint(worldPointOfCollision, transform.position, Quaternion.Euler(-transform.rotation.eulerAngles));
		
		// Top-left corner of the scaled plane, shifted by the coordinate offset. E.g. position
		// (10,5), offset 0, size (4,2), scale 1 gives (8,6).
		Vector2 origin = new Vector2(transform.position.x - LayerComponentCoordOffset.x - (LayerComponentSize.x * PlaneObjectScale.x) / 2f, transform.position.y - LayerComponentCoordOffset.y + (LayerComponentSize.y * PlaneObjectScale.y) / 2f);	
		
		// Distances are unsigned. E.g. point (9,5.5) against origin (8,6) gives dx 1 and dy 0.5.
		float dx = Vector2.Distance(origin, new Vector2(newPoint.x, origin.y));
		float dy = Vector2.Distance(origin, new Vector2(origin.x, newPoint.y));
		// Continuing the example: uv (0.25,0.25). A zero width or height makes u or v infinite.
		Vector2 uv = new Vector2(dx / (LayerComponentSize.x * PlaneObjectScale.x), dy / (LayerComponentSize.y * PlaneObjectScale.y));
		
		// A hit needs the sampled alpha to reach the threshold.
		if (ObjectControll.GetAlphaAtUV(uv) >= MinAlphaForCollision)
		{
			return true;
		}

		return false;
	}
}
