using UnityEngine;

/// <summary>
/// Класс для работы с объектами-частицами. Позиция объекта задаётся кодом при выполнении. Размер объекта подбирается автоматически.
/// </summary>
[System.Serializable]
public class PlaneParticleObject : PlaneObjectVisual
{
	// Включён ли визуальный эффект изменения материала для частиц
	[SerializeField]
	private bool _allowParticleMaterialChange;
	
	// Включён ли визуальный эффект изменения материала для частиц
	public virtual bool AllowParticleMaterialChange
	{
		get { return _allowParticleMaterialChange; } 
		set { _allowParticleMaterialChange = value; } 
	}

	// Размеры текстуры для размещения объекта плоскости
	public override Vector2 LayerComponentSize
	{
		// Particle planes always report unit size, and any assigned size is replaced by (1,1). The
		// controller therefore scales by PlaneObjectScale alone.
		get
		{
			return Vector2.one;
		}
		set
		{
			base.LayerComponentSize = Vector2.one;
		}
	}

	protected override void Start()
	{
		base.Start();
	}

	// Прозрачность объекта плоскости.
	public override float PlaneObjectAlpha
	{
		get { return base.PlaneObjectAlpha; } 
		set
		{
			// Alpha and tint are ignored unless AllowParticleMaterialChange is set. The stored
			// value then stays as it was, including during the per-frame re-push.
			if (AllowParticleMaterialChange)
			{
				base.PlaneObjectAlpha = value;
			}
		}
	}

	// Обновление цвета смешивания
	public override Color TintColor
	{
		get { return base.TintColor; }
		set
		{
			if (AllowParticleMaterialChange)
			{
				base.TintColor = value;
			}
		}
	} 
}
