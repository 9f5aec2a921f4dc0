/*
 * Controller for a textured plane. It sizes the transform as size times scale, switches the
 * renderer for visibility, and writes tiling and offset to the material. It also samples the
 * texture's alpha at a UV point for collision tests. During play in the scene it edits the
 * renderer's own material instance, and otherwise it edits the shared material.
 */
using UnityEngine;

/// <summary>
/// Параметры объекта плоскости
/// </summary>
public class PlaneTextureObjectControll : BasePlaneObjectControll
{	
	// Установка размеров объекта плоскости
	public override void NewLayerSize(Vector2 newSize, Vector2 scale)
	{	
		transform.localScale = new Vector3(newSize.x * scale.x, newSize.y * scale.y, 0.01f);
	}

	// Установка видимости объекта плоскости.
	public override void NewHiddenValue(bool value)
	{
		if (renderer != null)
		{
			renderer.enabled = !value;
		}
	}

	public override float GetAlphaAtUV (Vector2 uv)
	{
		var tex = renderer.material.mainTexture as Texture2D;
		if (tex == null)
		{
			// Without a Texture2D, the alpha is 1, so the point counts as a hit for any threshold
			// up to 1.
			return 1f;
		}
		
		// The v coordinate is flipped because the caller measures uv.y downward from the top edge,
		// while texture v grows upward.
		return tex.GetPixelBilinear(uv.x, 1f - uv.y).a;
	}

	// Установка смещения текстуры.
	public void NewTextureOffset(Vector2 value, bool inScene)
	{
		// The same choice as in NewTextureTiling: an instance material only in play mode inside
		// the scene, and the shared material otherwise.
		if (inScene)
		{
			if (Application.isPlaying)
			{
				renderer.material.mainTextureOffset = value;
			}
			else
			{
				renderer.sharedMaterial.mainTextureOffset = value;
			}
		}
		else
		{
			renderer.sharedMaterial.mainTextureOffset = value;
		}
	}
	
	// Установка растяжения текстуры.
	public void NewTextureTiling(Vector2 value, bool inScene)
	{
		if (inScene)
		{
			if (Application.isPlaying)
			{
				renderer.material.mainTextureScale = value;
			}
			else
			{
				renderer.sharedMaterial.mainTextureScale = value;
			}
		}
		else
		{
			renderer.sharedMaterial.mainTextureScale = value;
		}
	}
}
