using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps the players' profiles and the active one on disk, and each component's saved data under
/// the active profile's folder.
/// </summary>
/// <remarks>
/// The list is Profiles.xml (XmlSerializer of ProfileData) in Application.persistentDataPath; the
/// active profile is remembered by its FolderName in ActiveProfile.xml beside it. Component data
/// is one file per component ID, &lt;persistentDataPath&gt;/&lt;FolderName&gt;/&lt;ID&gt;.xml.
/// </remarks>
public class ProfileManager : MonoSingleton<ProfileManager>
{
    public static readonly string ProfilesListFileName = "Profiles.xml";

    public static readonly string ActiveProfileFileName = "ActiveProfile.xml";

    public static readonly string ObjectDataFileExtension = ".xml";

    [SerializeField]
    private List<ProfileData> _profilesList = new List<ProfileData>();

    [SerializeField]
    private ProfileData _activeProfile;

    /// <summary>
    /// Profile whose settings and saved data are in use.
    /// </summary>
    public ProfileData ActiveProfile
    {
        get { return _activeProfile; }
        private set { _activeProfile = value; }
    }

    private List<ProfileData> ProfilesList
    {
        get { return _profilesList; }
        set { _profilesList = value; }
    }

    public override void Init()
    {
        base.Init();
        LoadProfilesList();
    }

    /// <summary>
    /// Reads the list and the active profile's folder name; with no saved list (or one that cannot
    /// be read) a new ProfileData is the only and active profile. A remembered folder that is no
    /// longer in the list makes the first profile active.
    /// </summary>
    private void LoadProfilesList()
    {
        ProfilesList = new List<ProfileData>();
        ActiveProfile = null;

        string listPath = Path.Combine(Application.persistentDataPath, ProfilesListFileName);

        if (File.Exists(listPath))
        {
            try
            {
                ProfilesList = (List<ProfileData>)ReadXml(listPath, typeof(List<ProfileData>));

                string activePath = Path.Combine(Application.persistentDataPath, ActiveProfileFileName);
                string activeFolder = File.Exists(activePath) ? (string)ReadXml(activePath, typeof(string)) : null;

                ActiveProfile = ProfilesList.Find(profile => profile.FolderName == activeFolder);
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("Profiles list could not be read: " + e.Message);
                ProfilesList = new List<ProfileData>();
            }
        }

        if (ActiveProfile == null)
        {
            if (ProfilesList.Count == 0)
            {
                ProfilesList.Add(new ProfileData());
            }

            ActiveProfile = ProfilesList[0];
        }
    }

    /// <summary>
    /// Writes the profile list and the active profile's folder name.
    /// </summary>
    public void SaveProfilesList()
    {
        WriteXml(Path.Combine(Application.persistentDataPath, ProfilesListFileName), typeof(List<ProfileData>), ProfilesList);
        WriteXml(Path.Combine(Application.persistentDataPath, ActiveProfileFileName), typeof(string), ActiveProfile.FolderName);
    }

    /// <summary>
    /// Data saved for the component ID under the active profile, or null when nothing is saved or
    /// the file cannot be read.
    /// </summary>
    public string[] LoadObjectData(string id)
    {
        string path = ObjectDataPath(id);

        if (!File.Exists(path))
        {
            return null;
        }

        try
        {
            return (string[])ReadXml(path, typeof(string[]));
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Saved data of " + id + " could not be read: " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// Saves the component's data under the active profile, replacing what was saved before.
    /// </summary>
    public void SaveObjectData(string id, string[] data)
    {
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, ActiveProfile.FolderName));
        WriteXml(ObjectDataPath(id), typeof(string[]), data);
    }

    /// <summary>
    /// Start of the analytics user id: the active profile's FolderName, which tells the profiles
    /// on one device apart.
    /// </summary>
    public string UserIDPrefix()
    {
        return ActiveProfile.FolderName;
    }

    private string ObjectDataPath(string id)
    {
        return Path.Combine(Path.Combine(Application.persistentDataPath, ActiveProfile.FolderName), id + ObjectDataFileExtension);
    }

    private static object ReadXml(string path, System.Type type)
    {
        using (FileStream stream = File.OpenRead(path))
        {
            return new XmlSerializer(type).Deserialize(stream);
        }
    }

    private static void WriteXml(string path, System.Type type, object value)
    {
        using (FileStream stream = File.Create(path))
        {
            new XmlSerializer(type).Serialize(stream, value);
        }
    }
}
