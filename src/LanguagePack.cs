/*
 * Holds one language's texts loaded from an XML document. The constructor reads the name and title
 * attributes of the root language element and fills a key-to-text dictionary from its child nodes.
 * GetItem looks texts up by key and never returns null: an empty key or a missing entry yields a
 * readable message instead.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class LanguagePack
{
    private string _languageName;

    private string _languageTitle;

    /// <summary>
    /// Maps keys to localised text; keys use the default case-sensitive string comparison, and the
    /// capacity of 50 only presizes the table.
    /// </summary>
    private Dictionary<string, string> languageDictionary = new Dictionary<string, string>(50);

    private static readonly string Language = "language";

    private static readonly string Name = "name";

    private static readonly string Title = "title";

    private static readonly string Key = "key";

    public LanguagePack(XmlDocument xmlDocument)
    {
        LoadFromXmlDocument(xmlDocument);
    }

    public string LanguageTitle
    {
        get { return _languageTitle; }
        private set { _languageTitle = value; }
    }

    public string LanguageName
    {
        get { return _languageName; }
        private set { _languageName = value; }
    }

    /// <summary>
    /// Callers get the message strings below in place of text, so a wrong key shows up as visible
    /// text rather than a null.
    /// </summary>
    public string GetItem(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return "Input key is null or empty";
        }

        string item;

        if (languageDictionary.TryGetValue(key, out item))
        {
            return item;
        }
        else
        {
            return "Key: " + key + " is not in current language pack.";
        }
    }

    public void LoadFromXmlDocument(XmlDocument xmlDocument)
    {
        // A missing root element or root attribute throws here; the caller catches it and treats
        // the pack as not loaded.
        XmlNode language = xmlDocument.SelectSingleNode(Language);

        LanguageName = language.Attributes[Name].Value;

        LanguageTitle = language.Attributes[Title].Value;

        foreach (XmlNode item in language.ChildNodes)
        {
            // The first occurrence of a key wins; later duplicates, missing or empty keys (such as
            // on a comment) and null text are rejected and only logged.
            string key = item.Attributes?[Key]?.Value;
            if (!AddItem(key, item.InnerText))
            {
                Debug.LogWarning("Item with key: " + key + " and value:" + item.InnerText 
                    + " could not be added. Check for duplicates or chek if key and value are not null.");
            }
        }
    }

    /// <summary>
    /// Returns true only when a new entry was stored; empty text is allowed, but a null text or an
    /// empty key is not.
    /// </summary>
    private bool AddItem(string key, string text)
    {
        if (string.IsNullOrEmpty(key))
        {
            return false;
        }

        if (text == null)
        {
            return false;
        }

        string foundValue = null;
        if (!languageDictionary.TryGetValue(key, out foundValue))
        {
            languageDictionary.Add(key, text);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns false for an empty key or for a key that was not present.
    /// </summary>
    private bool RemoveItem(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return false;
        }

        return languageDictionary.Remove(key);
    }
}
