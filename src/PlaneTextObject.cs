/*
 * Keeps a text object's text, font and layout settings and sends each change to the controller
 * when it is a PlaneTextObjectControll; any other controller type gets no text calls. Start
 * subscribes to localisation pack changes and sends the serialized text, and OnDestroy
 * unsubscribes. Any change to the text, the key flag, the wrap flag or the line limit resends all
 * four together, so the controller can resolve the key and wrap the result in one call. While the
 * font is not dynamic, size and style are stored but not sent. The static NewLineFillingAlg is the
 * wrapping routine the controller applies.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// Класс для работы с объектами, содержащими текст. Позиция объекта задаётся кодом при выполнении. Размер объекта подбирается автоматически.
/// </summary>
[System.Serializable]
public class PlaneTextObject : PlaneObjectVisual 
{
	/// <summary>
	/// Sent to the controller only while _isDynamicFont is true; the setter keeps it at 0 or above.
	/// </summary>
	[SerializeField]
	private int _fontSize;

	[SerializeField]
	private TextAnchor _textAnchor;	

	[SerializeField]
	private FontStyle _fontStyle;

	[SerializeField]
	private Font _font;

	[SerializeField]
	private bool _useCustomMaterial;

	[SerializeField]
	private Material _customMaterial;

	/// <summary>
	/// Either the text shown or a localisation key, depending on _textAsKey.
	/// </summary>
	[SerializeField]
	private string _text = string.Empty;

	[SerializeField]
	private bool _textAsKey = true;

	[SerializeField]
	private bool _useNewLineFill;

	[SerializeField]
	private float _characterSize = 1f;

	[SerializeField]
	private bool _richText = true;

	// Является ли шрифт динамическим. Если флаг = false, то не будет отправляться запрос на перерасчёт размера и стиля шрифта
	[SerializeField]
	private bool _isDynamicFont = true;

	/// <summary>
	/// Line length limit used only while _useNewLineFill is true; the setter keeps it at 1 or
	/// above.
	/// </summary>
	[SerializeField]
	private int _numberOfCharactersForLine = 15;

	/// <summary>
	/// Wraps text by turning single spaces into line breaks, so the text keeps its length and
	/// indexes stay the same. Spaces count toward the line length. Example, "aa bb cc" with limit
	/// 4: at the first 'b' the count reaches 4, so the space at index 2 becomes a break and the
	/// count restarts at 1; the same happens at the first 'c', giving "aa\nbb\ncc". A word longer
	/// than the limit with no earlier space on its line is not split.
	/// </summary>
	public static string NewLineFillingAlg(string sourceText, int lineLimit)
	{
		// Проверяем пограничные условия
		if (lineLimit < 1)
		{
			// A limit below 1 disables wrapping and returns the input as it is, even null.
			return sourceText;
		}

		if (string.IsNullOrEmpty(sourceText))
		{
			return string.Empty;
		}

		var sb = new StringBuilder(sourceText);
		try
		{
			var lineBreak = '\n';
			// currentLineLength counts characters since the last break; spacelessLineLength counts
			// characters after the last candidate space; lastSpaceIndex is that space, or -1 if
			// there is none.
			int currentLineLength = 0;
			int spacelessLineLength = 0;
			int lastSpaceIndex = -1;

			for (int i = 0; i < sourceText.Length; i++)
			{
				if (sourceText[i] == ' ')
				{
					currentLineLength++;
					spacelessLineLength = 0;

					// If a space itself reaches the limit, that space becomes the break.
					if (currentLineLength >= lineLimit)
					{
						sb.Replace(' ', lineBreak, i, 1);
						lastSpaceIndex = -1;
						currentLineLength = 0;
						spacelessLineLength = 0;
					}
					else
					{
						lastSpaceIndex = i;
					}
				}
				else if (sourceText[i] == lineBreak)
				{
					// An existing line break starts a new line, so every counter restarts.
					lastSpaceIndex = -1;
					currentLineLength = 0;
					spacelessLineLength = 0;
				}
				else
				{
					currentLineLength++;

					if (lastSpaceIndex != -1)
					{
						spacelessLineLength++;
					}

					if (currentLineLength >= lineLimit && lastSpaceIndex != -1)
					{
						sb.Replace(' ', lineBreak, lastSpaceIndex, 1);
						// The characters after the replaced space move to the new line, so the
						// count goes on from them rather than from 0.
						currentLineLength = spacelessLineLength;
						lastSpaceIndex = -1;
						spacelessLineLength = 0;
					}
				}
			}			
		}
		catch
		{}

		return sb.ToString();
	}

	protected override void Start()
	{
		base.Start();

		// Subscribing lets a switch of localisation pack resolve the key again; the
		// self-assignment sends the serialized text to the controller.
		LocalisationManager.Instance.PackChanged += PackChanged;
		
		// Инициализируем текст
		Text = Text;
	}

	protected override void OnDestroy()
	{
		// Unsubscribes only while the manager still exists.
		if (!LocalisationManager.InstanceIsNull())
		{
			LocalisationManager.Instance.PackChanged -= PackChanged;
		}

		base.OnDestroy();
	}

	private void PackChanged()
	{
		// Resends the current text so that a key is looked up in the new pack.
		if (ObjectControll as PlaneTextObjectControll != null)
		{
			(ObjectControll as PlaneTextObjectControll).NewText(TextAsKey, Text, UseNewLineFill, NumberOfCharactersForLine);
		}
	}

	// Использовать ли для данного объекта заполнение при достижения лимита длины строки
	public bool UseNewLineFill
	{
		get { return _useNewLineFill; } 
		set
		{
			// An unchanged value returns early, so the text is not resent.
			if (_useNewLineFill == value)
			{
				return;
			}

			_useNewLineFill = value;

			if (ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewText(TextAsKey, Text, value, NumberOfCharactersForLine);
			}
		} 
	}

	public int NumberOfCharactersForLine
	{
		get { return _numberOfCharactersForLine; } 
		set
		{
			// The limit is kept at 1 or above, so 0 is stored as 1; the text is resent only while
			// wrapping is on.
			var newValue = Mathf.Max(1, value);
			if (newValue == _numberOfCharactersForLine)
			{
				return;
			}

			_numberOfCharactersForLine = newValue;

			if (UseNewLineFill && ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewText(TextAsKey, Text, UseNewLineFill, _numberOfCharactersForLine);
			}
		} 
	}

	// Установка отображаемого текста
	public string Text
	{
		get { return _text; } 
		set
		{
			// Null is ignored and the old text stays. An empty string is accepted, and the
			// controller clears the text for it.
			if (value == null)
			{
				return;
			}
			_text = value;
			if (ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewText(TextAsKey, value, UseNewLineFill, NumberOfCharactersForLine);
			}
		} 
	}

	// Установка флага использования текста как ключа локализации
	public bool TextAsKey
	{
		get { return _textAsKey; } 
		set 
		{ 
			_textAsKey = value;
			if (ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewText(value, Text, UseNewLineFill, NumberOfCharactersForLine);
			}
		} 
	}

	// Установка размера текста
	public float CharacterSize
	{
		get { return _characterSize; } 
		set 
		{
			// Negative sizes are stored as 0.
			_characterSize = Mathf.Max(0f, value);
			
			if (ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewCharaterSize(_characterSize);
			}
		} 
	}

	// Установка размера шрифта
	public int FontSize
	{
		get { return _fontSize; } 
		set 
		{
			_fontSize = Mathf.Max(0, value);

			// Динамический шрифт - будет отправлен запрос на перерасчёт размерности модели
			if (!_isDynamicFont) return;
			
			// Reached only for a dynamic font; for a static one the value is stored but never
			// sent.
			if (ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewFontSize(_fontSize);
			}
		} 
	}

	// Установка выравнивания текста
	public TextAnchor TextAnchor
	{
		get { return _textAnchor; } 
		set 
		{ 
			_textAnchor = value;
			if (ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewTextAnchor(_textAnchor);
			}
		} 
	}

	// Установка стиля шрифта
	public FontStyle FontStyle
	{
		get { return _fontStyle; } 
		set 
		{ 	
			_fontStyle = value;
			
			// The same rule applies to style: for a static font, the style is stored but not sent.
			if (!_isDynamicFont) return;
			
			if (ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewFontStyle(_fontStyle);
			}
		} 
	}

	// Установка шрифта отображения
	public Font Font
	{
		get
		{ 
			return _font;
		} 
		set
		{
			if (value == null)
			{
				return;
			}

			_font = value;
			if (ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewFont(_font);
			}
		} 
	}

	// Использование тэгов форматирования. Дополнительная информация: http://unity3d.com/support/documentation/Components/class-Text.html
	public bool RichtText
	{
		get { return _richText; } 
		set 
		{ 	
			_richText = value;
			if (ObjectControll as PlaneTextObjectControll != null)
			{
				(ObjectControll as PlaneTextObjectControll).NewRichtTextOption(_richText);
			}
		} 
	}

	//Устанавливает является ли шрифт динамическим шрифтом. 
	public bool IsDynamicFont
	{
		get { return _isDynamicFont; } 
		set 
		{ 	// Если шрифт является статическим - устанавливаем стандартные значения FontSize и FontStyle для сброса настроек
			// The resets run while _isDynamicFont still holds its old value, so switching from
			// dynamic to static still sends Normal and 0 to the controller before the flag is
			// cleared.
			if (!value)
			{
				FontStyle = FontStyle.Normal;
				FontSize = 0;
			}
			_isDynamicFont = value;
		} 
	}

	// Установка специфического материала для отображения объекта.
	public Material CustomMaterial
	{
		get 
		{ 	
			return _customMaterial;
		} 
		set
		{			
			_customMaterial = value;

			// Если объект не использует кастомный материал - ставим в соответствие кастомному используемый материал шрифта
			if (!_useCustomMaterial)
			{
				if (ObjectControll != null)
				{
					ObjectControll.NewMaterial(Font.material, LayerSystemCache.NowInScene);
				}
			}
			else
			// Ставим кастомный материал
			{
				if (ObjectControll != null)
				{
					ObjectControll.NewMaterial(_customMaterial, LayerSystemCache.NowInScene);
				}
			}
		}
	}

	public bool UseCustomMaterial
	{
		get { return _useCustomMaterial; } 
		set 
		{ 
			_useCustomMaterial = value;
			// Reassigning the stored material runs the CustomMaterial setter, which picks the
			// material again under the new flag.
			CustomMaterial = _customMaterial;
		}
	}
}
