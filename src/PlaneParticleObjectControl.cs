using UnityEngine;

/// <summary>
/// Параметры объекта плоскости
/// </summary>
// This attribute requires some components in the game object
[RequireComponent(typeof(ParticleSystem))]
public class PlaneParticleObjectControl : BasePlaneObjectControll
{
	// Установка размеров объекта плоскости
	public override void NewLayerSize(Vector2 newSize, Vector2 scale)
	{	
		// Depth scale is fixed at 0.01 whatever the input; x and y are layer size times object
		// scale, e.g. size (4,2) with scale (0.5,1) gives (2,2).
		transform.localScale = new Vector3(newSize.x * scale.x, newSize.y * scale.y, 0.01f);
	}
	
	// Установка видимости объекта плоскости.
	public override void NewHiddenValue(bool value)
	{
		// With no renderer the hidden flag is dropped without error.
		if (renderer != null)
		{
			renderer.enabled = !value;
		}
	}
	
	// Установка материала для рендеринга объекта плоскости
	public override void NewMaterial(Material newMaterial, bool inScene)
	{
	}

	// Обновление цвета смешивания
	public override void NewTintColor (Color color, bool inScene)
	{
		base.NewTintColor (color, inScene);
	}
		
	// Обновление прозрачности
	public override void NewAlpha (float newAlpha, bool inScene)
	{
		base.NewAlpha (newAlpha, inScene);
	}
	
	public void NewParticleSystem(ParticleSystem ps)
	{
	}
}
