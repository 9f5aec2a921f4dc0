/*
 * Singleton that owns the active LanguagePack and answers text lookups for the rest of the game.
 * It loads XML language files from Resources by name and falls back to the default pack when the
 * profile's choice fails. Static wrappers resolve the singleton and return an empty string or
 * false when it does not exist, while the instance methods check the loaded flag before touching
 * the pack. Init loads the pack named in the active profile's _ADD_STR1 field and then raises
 * PackChanged so listeners can refresh their text.
 */
using System;
using UnityEngine;
using System.Xml;

public class LocalisationManager : MonoSingleton<LocalisationManager>
{
    public delegate void LocalisationManagerEventHandler();

    public event LocalisationManagerEventHandler PackChanged;

    public const string DefaultLanguagePack = "EN";

    /// <summary>
    /// Name of the last pack loaded successfully through LoadByProfileLanguagePack; stays empty
    /// until one does.
    /// </summary>
    public static string LastLocalisationPack = string.Empty;

    private bool _languagePackLoaded = false;

    public static readonly string LanguagePackDirectory = "Languages/";

    /// <summary>
    /// Marker in language texts where a line break belongs; Item replaces it with the platform
    /// newline.
    /// </summary>
    public static readonly string NewLineString = "#n";

    private LanguagePack _currentLanguagePack;

    /// <summary>
    /// Holds the most recently looked-up text; each call to Item overwrites it.
    /// </summary>
    private string buffer = string.Empty;


    public static bool LanguagePackLoaded
    {
        get
        {
            LocalisationManager locManager = MonoSingleton<LocalisationManager>.Instance;

            if (locManager == null)
            {
                return false;
            }

            // Static view for callers without an instance; false both when no manager exists and
            // when no pack is loaded.
            return locManager._LanguagePackLoaded;
        }
    }

    public bool _LanguagePackLoaded
    {
        get { return _languagePackLoaded; }
        private set { _languagePackLoaded = value; }
    }

    private LanguagePack CurrentLanguagePack
    {
        get { return _currentLanguagePack; }
        set { _currentLanguagePack = value; }
    }

    public static string GetItem(string itemName)
    {
        LocalisationManager inst = MonoSingleton<LocalisationManager>.Instance;

        if (inst == null)
        {
            return string.Empty;
        }

        return inst.Item(itemName);
    }

    public static string GetLanguageName()
    {
        LocalisationManager inst = MonoSingleton<LocalisationManager>.Instance;

        if (inst == null)
        {
            return string.Empty;
        }

        return inst.LanguageName();
    }

    public static string GetLanguageTitle()
    {
        LocalisationManager inst = MonoSingleton<LocalisationManager>.Instance;

        if (inst == null)
        {
            return string.Empty;
        }

        return inst.LanguageTitle();
    }

    public static bool LoadLanguagePack(string languageName)
    {
        LocalisationManager inst = MonoSingleton<LocalisationManager>.Instance;

        if (inst == null)
        {
            return false;
        }

        return inst.LanguagePackLoad(languageName);
    }

    public string Item(string key)
    {
        if (_LanguagePackLoaded)
        {
            buffer = CurrentLanguagePack.GetItem(key);

            // Example: a stored text "Find the key#nin the study" is returned split over two
            // lines. Unknown keys return LanguagePack's message text, also passed through this
            // replacement.
            buffer = buffer.Replace(NewLineString, System.Environment.NewLine);

            return buffer;
        }
        else
        {
            Debug.LogWarning("Cannot get language item: No language pack loaded.");
            return "Cannot get language item: No language pack loaded.";
        }
    }

    public string LanguageName()
    {
        if (_LanguagePackLoaded)
        {
            return CurrentLanguagePack.LanguageName;
        }
        else
        {
            Debug.LogWarning("Cannot get language name: No language pack loaded.");
            return "Cannot get language name: No language pack loaded.";
        }
    }

    public string LanguageTitle()
    {
        if (_LanguagePackLoaded)
        {
            return CurrentLanguagePack.LanguageTitle;
        }
        else
        {
            Debug.LogWarning("Cannot get language title: No language pack loaded.");
            return "Cannot get language title: No language pack loaded.";
        }
    }

    public bool LanguagePackLoad(string languageName)
    {
        if (string.IsNullOrEmpty(languageName))
        {
            return false;
        }

        // Example: "DE" becomes "Languages/DE", which is loaded as a TextAsset from a Resources
        // folder with no file extension.
        string path = (LanguagePackDirectory + languageName);

        TextAsset xmlFile;

        try
        {
            xmlFile = Resources.Load(path, typeof(TextAsset)) as TextAsset;

            if (xmlFile == null)
            {
                // Throwing here sends a missing asset into the same catch as a load exception, so
                // both mark the pack unloaded and return false.
                throw new Exception("xmlLanguageFile is null!");
            }
        }
        catch
        {
            Debug.Log(languageName + " No File Was Found! Make sure the language file you are trying to load exists!");
            _LanguagePackLoaded = false;
            return false;
        }



        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver set, XmlDocument does not fetch external resources such as DTDs or
        // entities referenced by the file.
        xmlDocument.XmlResolver = null;

        try
        {
            xmlDocument.LoadXml(xmlFile.text);

            // Parse errors, and a missing root element or attribute inside LanguagePack, all land
            // in the catch below. The earlier pack object stays assigned, but the flag turns
            // false, so lookups report no pack until a later load succeeds.
            CurrentLanguagePack = new LanguagePack(xmlDocument);
        }
        catch
        {
            Debug.Log("Language pack could not be opened. Check for errors in XML file!");
            _LanguagePackLoaded = false;
            return false;
        }

        _LanguagePackLoaded = true;
        return true;
    }

    public override void Init()
    {
        base.Init();
        // ProfileManager's active profile must already exist here, because the pack name is read
        // from it.
        LoadByProfileLanguagePack();
    }

    public void LoadByProfileLanguagePack()
    {
        // The profile's _ADD_STR1 holds the language name. If that pack fails, EN is tried, and
        // LastLocalisationPack changes only when a load succeeds.
        if (!LoadLanguagePack(MonoSingleton<ProfileManager>.Instance.ActiveProfile._ADD_STR1))
        {
            Debug.LogWarning("Selected localisation pack :" + MonoSingleton<ProfileManager>.Instance.ActiveProfile._ADD_STR1 +
                " could't be loaded. Loading default language pack : EN");

            if (!LoadLanguagePack(DefaultLanguagePack))
            {
                Debug.LogWarning("Default language pack : EN couldn't be loaded.");
            }
            else
            {
                LastLocalisationPack = DefaultLanguagePack;
            }
        }
        else
        {
            LastLocalisationPack = MonoSingleton<ProfileManager>.Instance.ActiveProfile._ADD_STR1;
        }

        // Raised after every attempt, even when both loads fail, so listeners should check
        // LanguagePackLoaded before reading text.
        if (PackChanged != null)
        {
            PackChanged();
        }
    }
}
