/*
 * Serializable record of one player profile: name, save folder, current scene, audio volumes,
 * difficulty, story progress flags and a set of general-purpose extra fields. Setters keep values
 * valid by ignoring null or empty strings and by clamping volumes to the range 0 to 1. The
 * minigame hint recharge time is derived from the difficulty. Other code reads PlayerDifficulty to
 * switch internal hints off for Expert, and reads _ADD_STR1 as the language pack name, whose
 * default "EN" matches LocalisationManager's default pack.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class ProfileData
{
    public static readonly string MusicCategoryName = "Music";

    public static readonly string SoundCategoryName = "Sounds";

    public static readonly string DefaultUnityScene = "GameChapter1";

    public static readonly string DefaultPlayerName = "detective";

    public static readonly float HintRechargeInMinigameCasual = 4.0f;
    public static readonly float HintRechargeInMinigameNormal = 8.0f;

    private bool _difficultySelected = false;

    private bool _mainStoryCompleted = false;

    private bool _bonusStoryCompleted = false;

    private bool _bonusStoryStarted = false;

    private string _playerName = DefaultPlayerName;

    /// <summary>
    /// Default folder name, kept whenever a null or empty folder name is assigned.
    /// </summary>
    private string _folderName = "0";

    private float _musicVolume = 0.5f;

    private float _soundVolume = 0.7f;

    private string _unityScene = DefaultUnityScene;

    private ProfileDifficultyEnum _playerDiffictuly = ProfileDifficultyEnum.Normal;


    /// <summary>
    /// bool flags
    /// </summary>
    private bool _softCursorActivated = true;
    private bool _inventoryLocked = true;
    public bool _ADD_BOOL1 = false;
    public bool _ADD_BOOL2 = false;
    public bool _ADD_BOOL3 = false;

    /// <summary>
    /// int flags
    /// </summary>
    public int _ADD_INT1 = 0;
    public int _ADD_INT2 = 0;
    public int _ADD_INT3 = 0;

    /// <summary>
    /// float flags
    /// </summary>
    public float _ADD_FLOAT1 = 0f;
    public float _ADD_FLOAT2 = 0f;
    public float _ADD_FLOAT3 = 0f;

    /// <summary>
    /// string flags
    /// </summary>
    public string _ADD_STR1 = "EN";
    public string _ADD_STR2 = string.Empty;
    public string _ADD_STR3 = string.Empty;

    public bool InventoryLocked
    {
        get { return _inventoryLocked; }
        set { _inventoryLocked = value; }
    }

    public bool SoftCursorActvated
    {
        get { return _softCursorActivated; }
        set { _softCursorActivated = value; }
    }

    public string PlayerName
    {
        get { return _playerName; }
        set
        {
            // A null or empty name is ignored and the previous name remains, so a profile always
            // has a non-empty name starting from the default.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            _playerName = value;
        }
    }

    public string FolderName
    {
        get { return _folderName; }
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            _folderName = value;
        }
    }

    public float MusicVolume
    {
        get { return _musicVolume; }
        set
        {
            // Clamped to 0..1. Example: 1.3 stores 1, -0.2 stores 0, and 0.45 is stored unchanged.
            if (value < 0)
            {
                _musicVolume = 0;
                return;
            }

            if (value > 1)
            {
                _musicVolume = 1;
                return;
            }

            _musicVolume = value;
        }
    }

    public float SoundVolume
    {
        get { return _soundVolume; }
        set
        {
            // Uses the same 0..1 clamp as MusicVolume.
            if (value < 0)
            {
                _soundVolume = 0;
                return;
            }

            if (value > 1)
            {
                _soundVolume = 1;
                return;
            }

            _soundVolume = value;
        }
    }

    public string UnityScene
    {
        get { return _unityScene; }
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            _unityScene = value;
        }
    }

    public ProfileDifficultyEnum PlayerDifficulty
    {
        get { return _playerDiffictuly; }
        set { _playerDiffictuly = value; }
    }

    public bool DifficultySetFlag
    {
        get { return _difficultySelected; }
        set { _difficultySelected = value; }
    }

    public bool BonusStoryCompleted
    {
        get { return _bonusStoryCompleted; }
        set { _bonusStoryCompleted = value; }
    }

    public bool MainStoryCompleted
    {
        get { return _mainStoryCompleted; }
        set { _mainStoryCompleted = value; }
    }

    public bool BonusStoryStarted
    {
        get { return _bonusStoryStarted; }
        set { _bonusStoryStarted = value; }
    }

    /// <summary>
    /// Leaves every field at its initialiser value.
    /// </summary>
    public ProfileData()
    {

    }

    /// <summary>
    /// Arguments pass through the property setters, so null or empty ones keep the defaults.
    /// Example: (null, "", "Scene2") gives the name detective, the folder 0 and the scene Scene2.
    /// </summary>
    public ProfileData(string playerName, string folderName, string unityScene)
    {
        PlayerName = playerName;
        FolderName = folderName;
        UnityScene = unityScene;
    }

    public float QueryHintRechargeTimeInMinigameFromThisProfile()
    {
        // Casual returns 4 and Normal returns 8; every other difficulty, Expert included, returns
        // 0.
        if (PlayerDifficulty == ProfileDifficultyEnum.Casual)
        {
            return HintRechargeInMinigameCasual;
        }
        else if (PlayerDifficulty == ProfileDifficultyEnum.Normal)
        {
            return HintRechargeInMinigameNormal;
        }
        else
        {
            return 0f;
        }
    }
}
