/*
 * Abstract Unity component that drives the Renderer of a flat plane object: it flattens the
 * object's depth, places it against a pivot offset, and reads or writes shader properties, alpha,
 * tint and material. The material methods share one rule for which material they touch: when
 * inScene is true and the game is playing they use renderer.material, the renderer's own instance,
 * and otherwise renderer.sharedMaterial, the material that other renderers may also use. The
 * property, alpha and tint methods first pass a null material to SetDefaultMaterial, skip writes
 * to property names the shader lacks, and answer reads of such names with a fixed default. Layer
 * size, hiding, alpha sampling and the default material are hooks that do nothing or return 0 in
 * this class.
 */
using UnityEngine; 

/// <summary>
/// RequireComponent ties this component to a Renderer on the same GameObject, which every material
/// method below reaches through renderer.
/// </summary>
[RequireComponent(typeof(Renderer))]
public abstract class BasePlaneObjectControll : MonoBehaviour
{

    public virtual void Start()
    {
        // Keeps the current x and y scale and forces depth to 0.01, so the plane stays nearly flat
        // whatever z scale it had; an override that skips base.Start keeps the old depth.
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 0.01f);
    }

    public virtual void NewPivotOffset(Vector2 newPivotOffset)
    {
        // Moves the object against the offset in its parent's space: an offset of (2, 3) places it
        // at (-2, -3, 0), and any earlier local z is reset to 0.
        transform.localPosition = new Vector3(-newPivotOffset.x, -newPivotOffset.y, 0);
    }

    /// <summary>
    /// Hook for fitting the object to a new layer size and scale; it does nothing in this class.
    /// </summary>
    public virtual void NewLayerSize(Vector2 newSize, Vector2 scale)
    {
       
    }

    /// <summary>
    /// No alpha sampling here: every UV reports 0.
    /// </summary>
    public virtual float GetAlphaAtUV(Vector2 uv)
    {
        return 0f;
    }

    /// <summary>
    /// Hook for hiding or showing the object; empty in this class.
    /// </summary>
    public virtual void NewHiddenValue(bool value)
    {
    }

    /// <summary>
    /// Hook that the methods below call when the renderer's material is null, and that NewMaterial
    /// calls for a null argument; it does nothing in this class.
    /// </summary>
    public virtual void SetDefaultMaterial(bool inScene)
    {
    }

    /// <summary>
    /// Writes a color property only when the shader declares that name, so an unknown name leaves
    /// the material untouched. The branches differ only in which material is changed: in the scene
    /// while playing, renderer.material gives this renderer its own material instance so other
    /// objects keep their look; in edit mode, or with inScene false, the shared material is
    /// changed.
    /// </summary>
    public virtual void SetShaderColorProperty(string colorPropertyName, Color colorValue, bool inScene)
    {
        if (inScene)
        {
            if (Application.isPlaying)
            {
                if (renderer.material == null)
                {
                    // The material is read again after this call, so whatever SetDefaultMaterial
                    // assigns is the material that gets checked and written.
                    SetDefaultMaterial(inScene);
                }
                if (renderer.material.HasProperty(colorPropertyName))
                {
                    renderer.material.SetColor(colorPropertyName, colorValue); 
                }
            }
            else
            {
                if (renderer.sharedMaterial == null)
                {
                    SetDefaultMaterial(inScene);
                }
                // Changing the shared material changes it for every renderer that uses it, not
                // just this one.
                if (renderer.sharedMaterial.HasProperty(colorPropertyName))
                { 
                    renderer.sharedMaterial.SetColor(colorPropertyName, colorValue); 
                }
            }
        }
        else
        {
            // With inScene false the play state is not checked; the shared material is always the
            // target.
            if (renderer.sharedMaterial == null)
            {
                SetDefaultMaterial(inScene);
            }
            if (renderer.sharedMaterial.HasProperty(colorPropertyName))
            { 
                renderer.sharedMaterial.SetColor(colorPropertyName, colorValue); 
            }
        }
    }

    /// <summary>
    /// Same material choice and missing-property skip as SetShaderColorProperty, for a float
    /// property.
    /// </summary>
    public virtual void SetShaderFloatProperty(string floatPropertyName, float floatValue, bool inScene)
    {
        if (inScene)
        {
            if (Application.isPlaying)
            {
                if (renderer.material == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.material.HasProperty(floatPropertyName))
                {
                    renderer.material.SetFloat(floatPropertyName, floatValue);
                }
            }
            else
            {
                if (renderer.sharedMaterial == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.sharedMaterial.HasProperty(floatPropertyName))
                {
                    renderer.sharedMaterial.SetFloat(floatPropertyName, floatValue);
                }
            }
        }
        else
        {
            if (renderer.sharedMaterial == null)
            {
                SetDefaultMaterial(inScene);
            }
            if (renderer.sharedMaterial.HasProperty(floatPropertyName))
            {
                renderer.sharedMaterial.SetFloat(floatPropertyName, floatValue);
            }
        }
    }

    /// <summary>
    /// Same material choice and missing-property skip as SetShaderColorProperty, for a texture; the
    /// texture argument is passed to SetTexture as given.
    /// </summary>
    public virtual void SetShaderTextureProperty(string texturePropertyName, Texture textureValue, bool inScene)
    {
        if (inScene)
        {
            if (Application.isPlaying)
            {
                if (renderer.material == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.material.HasProperty(texturePropertyName))
                {
                    renderer.material.SetTexture(texturePropertyName, textureValue);
                }
            }
            else
            {
                if (renderer.sharedMaterial == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.sharedMaterial.HasProperty(texturePropertyName))
                {
                    renderer.sharedMaterial.SetTexture(texturePropertyName, textureValue);
                }
            }
        }
        else
        {
            if (renderer.sharedMaterial == null)
            {
                SetDefaultMaterial(inScene);
            }
            if (renderer.sharedMaterial.HasProperty(texturePropertyName))
            {
                renderer.sharedMaterial.SetTexture(texturePropertyName, textureValue);
            }
        }
    }

    /// <summary>
    /// Same material choice and missing-property skip as SetShaderColorProperty, for a vector
    /// property.
    /// </summary>
    public virtual void SetShaderVectorProperty(string vectorPropertyName, Vector4 vectorValue, bool inScene)
    {
        if (inScene)
        {
            if (Application.isPlaying)
            {
                if (renderer.material == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.material.HasProperty(vectorPropertyName))
                {
                    renderer.material.SetVector(vectorPropertyName, vectorValue);
                }
            }
            else
            {
                if (renderer.sharedMaterial == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.sharedMaterial.HasProperty(vectorPropertyName))
                {
                    renderer.sharedMaterial.SetVector(vectorPropertyName, vectorValue);
                }
            }
        }
        else
        {
            if (renderer.sharedMaterial == null)
            {
                SetDefaultMaterial(inScene);
            }
            if (renderer.sharedMaterial.HasProperty(vectorPropertyName))
            {
                renderer.sharedMaterial.SetVector(vectorPropertyName, vectorValue);
            }
        }
    }

    /// <summary>
    /// Reads from the same material SetShaderColorProperty would write to, so a value written with
    /// one inScene flag is read back with the same flag.
    /// </summary>
    public virtual Color GetShaderColorProperty(string colorPropertyName, bool inScene)
    {
        if (inScene)
        {
            if (Application.isPlaying)
            {
                if (renderer.material == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.material.HasProperty(colorPropertyName))
                {
                    return renderer.material.GetColor(colorPropertyName);
                }
            }
            else
            {
                if (renderer.sharedMaterial == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.sharedMaterial.HasProperty(colorPropertyName))
                {
                    return renderer.sharedMaterial.GetColor(colorPropertyName);
                }
            }
        }
        else
        {
            if (renderer.sharedMaterial == null)
            {
                SetDefaultMaterial(inScene);
            }
            if (renderer.sharedMaterial.HasProperty(colorPropertyName))
            {
                return renderer.sharedMaterial.GetColor(colorPropertyName);
            }
        }
        // Returned when the chosen material's shader has no property of that name.
        return Color.white;
    }

    /// <summary>
    /// Float counterpart of GetShaderColorProperty; a missing property yields 0, which callers
    /// cannot tell apart from a stored 0.
    /// </summary>
    public virtual float GetShaderFloatProperty(string floatPropertyName, bool inScene)
    {
        if (inScene)
        {
            if (Application.isPlaying)
            {
                if (renderer.material == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.material.HasProperty(floatPropertyName))
                {
                    return renderer.material.GetFloat(floatPropertyName);
                }
            }
            else
            {
                if (renderer.sharedMaterial == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.sharedMaterial.HasProperty(floatPropertyName))
                {
                    return renderer.sharedMaterial.GetFloat(floatPropertyName);
                }
            }
        }
        else
        {
            if (renderer.sharedMaterial == null)
            {
                SetDefaultMaterial(inScene);
            }
            if (renderer.sharedMaterial.HasProperty(floatPropertyName))
            {
                return renderer.sharedMaterial.GetFloat(floatPropertyName);
            }
        }
        return 0f;
    }

    /// <summary>
    /// Vector counterpart of GetShaderColorProperty; a missing property yields Vector4.zero.
    /// </summary>
    public virtual Vector4 GetShaderVectorProperty(string vectorPropertyName, bool inScene)
    {
        if (inScene)
        {
            if (Application.isPlaying)
            {
                if (renderer.material == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.material.HasProperty(vectorPropertyName))
                {
                    return renderer.material.GetVector(vectorPropertyName);
                }
            }
            else
            {
                if (renderer.sharedMaterial == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.sharedMaterial.HasProperty(vectorPropertyName))
                {
                    return renderer.sharedMaterial.GetVector(vectorPropertyName);
                }
            }
        }
        else
        {
            if (renderer.sharedMaterial == null)
            {
                SetDefaultMaterial(inScene);
            }
            if (renderer.sharedMaterial.HasProperty(vectorPropertyName))
            {
                return renderer.sharedMaterial.GetVector(vectorPropertyName);
            }
        }
        return Vector4.zero;
    }

    /// <summary>
    /// Replaces only the alpha channel, keeping red, green and blue. _Color is tried first and
    /// _TintColor only when _Color is absent; a shader with neither is left alone. Example: _Color
    /// (1, 0.5, 0, 1) with newAlpha 0.3 becomes (1, 0.5, 0, 0.3). newAlpha is stored as given,
    /// without clamping.
    /// </summary>
    public virtual void NewAlpha(float newAlpha, bool inScene)
    {
        if (inScene)
        {
            if (Application.isPlaying)
            {
                if (renderer.material == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.material.HasProperty("_Color"))
                {
                    // material.color is Unity's shorthand for the _Color property, which the
                    // HasProperty check above has confirmed.
                    Color cl = renderer.material.color;
                    renderer.material.color = new Color(cl.r, cl.g, cl.b, newAlpha);
                }
                else if (renderer.material.HasProperty("_TintColor"))
                {
                    Color cl = renderer.material.GetColor("_TintColor");
                    renderer.material.SetColor("_TintColor", new Color(cl.r, cl.g, cl.b, newAlpha));
                }
            }
            else
            {
                if (renderer.sharedMaterial == null)
                {
                    SetDefaultMaterial(inScene);
                }
                // In edit mode this rewrites the shared material, so every object using it gets
                // the new alpha together.
                if (renderer.sharedMaterial.HasProperty("_Color"))
                {
                    Color cl = renderer.sharedMaterial.color;
                    renderer.sharedMaterial.color = new Color(cl.r, cl.g, cl.b, newAlpha);
                }
                else if (renderer.sharedMaterial.HasProperty("_TintColor"))
                {
                    Color cl = renderer.sharedMaterial.GetColor("_TintColor");
                    renderer.sharedMaterial.SetColor("_TintColor", new Color(cl.r, cl.g, cl.b, newAlpha));
                }
            }
        }
        else
        {
            if (renderer.sharedMaterial == null)
            {
                SetDefaultMaterial(inScene);
            }
            if (renderer.sharedMaterial.HasProperty("_Color"))
            {
                Color cl = renderer.sharedMaterial.color;
                renderer.sharedMaterial.color = new Color(cl.r, cl.g, cl.b, newAlpha);
            }
            else if (renderer.sharedMaterial.HasProperty("_TintColor"))
            {
                Color cl = renderer.sharedMaterial.GetColor("_TintColor");
                renderer.sharedMaterial.SetColor("_TintColor", new Color(cl.r, cl.g, cl.b, newAlpha));
            }
        }
    }

    /// <summary>
    /// Counterpart of NewAlpha: takes red, green and blue from color and keeps the material's
    /// current alpha, so the argument's alpha is ignored. The same _Color-before-_TintColor order
    /// applies. Example: current (1, 1, 1, 0.4) and color (0, 0, 1, 1) give (0, 0, 1, 0.4).
    /// </summary>
    public virtual void NewTintColor(Color color, bool inScene)
    {
        if (inScene)
        {
            if (Application.isPlaying)
            {
                if (renderer.material == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.material.HasProperty("_Color"))
                {
                    renderer.material.color = new Color(color.r, color.g, color.b, renderer.material.color.a);
                }
                else if (renderer.material.HasProperty("_TintColor"))
                {
                        Color cl = renderer.material.GetColor("_TintColor");
                        renderer.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, cl.a));
                }
            }
            else
            {
                if (renderer.sharedMaterial == null)
                {
                    SetDefaultMaterial(inScene);
                }
                if (renderer.sharedMaterial.HasProperty("_Color"))
                {
                    renderer.sharedMaterial.color = new Color(color.r, color.g, color.b, renderer.sharedMaterial.color.a);
                }
                else if (renderer.sharedMaterial.HasProperty("_TintColor"))
                {
                        Color cl = renderer.sharedMaterial.GetColor("_TintColor");
                        renderer.sharedMaterial.SetColor("_TintColor", new Color(color.r, color.g, color.b, cl.a));
                } 
            }
        }
        else
        {
            if (renderer.sharedMaterial == null)
            {
                SetDefaultMaterial(inScene);
            }
            if (renderer.sharedMaterial.HasProperty("_Color"))
            {
                renderer.sharedMaterial.color = new Color(color.r, color.g, color.b, renderer.sharedMaterial.color.a);
            }
            else if (renderer.sharedMaterial.HasProperty("_TintColor"))
            {
                Color cl = renderer.sharedMaterial.GetColor("_TintColor");
                renderer.sharedMaterial.SetColor("_TintColor", new Color(color.r, color.g, color.b, cl.a));
            }
        }
    }

    /// <summary>
    /// A null material asks SetDefaultMaterial for a replacement and returns without assigning
    /// anything; otherwise the same in-scene and playing rule picks whether renderer.material or
    /// renderer.sharedMaterial is assigned.
    /// </summary>
    public virtual void NewMaterial(Material newMaterial, bool inScene)
    {
        if (newMaterial == null)
        {
            SetDefaultMaterial(inScene);
            return;
        }
        if (inScene)
        {
            if (Application.isPlaying)
            {
                renderer.material = newMaterial;
            }
            else
            {
                renderer.sharedMaterial = newMaterial;
            }
        }
        else
        {
            renderer.sharedMaterial = newMaterial;
        }
    }
}
