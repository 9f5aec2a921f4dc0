/*
 * Applies text settings from PlaneTextObject to the TextMesh on the same game object, which it
 * looks up once and caches. NewText resolves a localisation key when asked, then optionally wraps
 * the result with PlaneTextObject.NewLineFillingAlg before showing it. Visibility is switched on
 * the renderer, and the size comes only from scale, because the text mesh sets its own extent.
 */
using UnityEngine;

// These attributes require some components in the game object
[RequireComponent(typeof(TextMesh))]
[RequireComponent(typeof(MeshRenderer))]

/// <summary>
/// Параметры объекта плоскости
/// </summary>
public class PlaneTextObjectControll : BasePlaneObjectControll
{
    private TextMesh _textMeshCache;

    // Установка размеров объекта плоскости
    public override void NewLayerSize(Vector2 newSize, Vector2 scale)
    {
        // newSize is ignored, because the TextMesh takes its extent from the text; only scale
        // applies, with a thin z of 0.01.
        transform.localScale = new Vector3(scale.x, scale.y, 0.01f);
    }

    public override void SetDefaultMaterial(bool inScene)
    {
        // Only during play inside the scene does renderer.material get used, which gives this
        // renderer its own instance; in every other case sharedMaterial is used, which changes the
        // material asset itself.
        if (inScene)
        {
            if (Application.isPlaying)
            {
                renderer.material = TextMeshComponent.font.material;
            }
            else
            {
                renderer.sharedMaterial = TextMeshComponent.font.material;
            }
        }
        else
        {
            renderer.sharedMaterial = TextMeshComponent.font.material;
        }
    }

    // Установка видимости объекта плоскости.
    public override void NewHiddenValue(bool value)
    {
        if (renderer != null)
        {
            renderer.enabled = !value;
        }
    }

    // Установка текста для отображения
    public virtual void NewText(bool textAsKey, string text, bool useNewLineFill, int newLineFillArg)
    {
        var tm = TextMeshComponent;
        // Null or empty text clears the mesh without a localisation lookup.
        if (string.IsNullOrEmpty(text))
        {
            tm.text = string.Empty;
            return;
        }

        string finalString;
        // Если текст - ключ локализации
        if (textAsKey)
        {
            // The key is resolved before wrapping, so the line limit applies to the text that is
            // shown.
            finalString = LocalisationManager.GetItem(text);
        }
        else
        {
            finalString = text;
        }
        if (useNewLineFill)
        {
            tm.text = PlaneTextObject.NewLineFillingAlg(finalString, newLineFillArg);
        }
        else
        {
            tm.text = finalString;
        }
    }

    // Установка размера символов
    public virtual void NewCharaterSize(float characterSize)
    {
        // Negative sizes are applied as 0.
        TextMeshComponent.characterSize = Mathf.Max(0f, characterSize);
    }

    // Установка размера шрифта
    public virtual void NewFontSize(int fontSize)
    {
        TextMeshComponent.fontSize = Mathf.Max(0, fontSize);
    }

    // Установка выравнивания текста
    public virtual void NewTextAnchor(TextAnchor textAnchor)
    {
        TextMeshComponent.anchor = textAnchor;
    }

    public virtual void NewFontStyle(FontStyle fontStyle)
    {
        TextMeshComponent.fontStyle = fontStyle;
    }

    // Установка шрифта отображения
    public virtual void NewFont(Font font)
    {
        // A null font is ignored, so the current one stays.
        if (font == null)
        {
            return;
        }

        TextMeshComponent.font = font;
    }

    // Установка использования тэгов форматирования. Дополнительная информация: http://unity3d.com/support/documentation/Components/class-Text.html
    public virtual void NewRichtTextOption(bool richText)
    {
        TextMeshComponent.richText = richText;
    }

    protected TextMesh TextMeshComponent
    {
        get
        {
            // GetComponent is called again only until a TextMesh has been found.
            if (_textMeshCache != null)
            {
                return _textMeshCache;
            }

            _textMeshCache = GetComponent<TextMesh>();
            return _textMeshCache;
        }
    }
}
