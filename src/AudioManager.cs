using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays and stops audio items by ID and keeps a volume per category, through static helpers that
/// tolerate a missing instance.
/// </summary>
/// <remarks>
/// Each item plays on its own AudioSource on the manager's GameObject, made on its first play, at
/// its category's volume. The "Music" and "Sounds" categories start from the active profile's
/// MusicVolume and SoundVolume; a category never set plays at full volume.
/// </remarks>
public class AudioManager : MonoSingleton<AudioManager>
{
    [SerializeField]
    private List<AudioItem> _audioItems = new List<AudioItem>();

    private Dictionary<string, float> _categoryVolumes = new Dictionary<string, float>();

    private Dictionary<string, AudioSource> _audioSources = new Dictionary<string, AudioSource>();

    /// <summary>
    /// Items that can be played.
    /// </summary>
    public List<AudioItem> AudioItems
    {
        get { return _audioItems; }
        set { _audioItems = value; }
    }

    public static void PlaySound(string audioItemID)
    {
        AudioManager inst = MonoSingleton<AudioManager>.Instance;

        if (inst == null)
        {
            return;
        }

        inst.Play(audioItemID);
    }

    public static void StopSound(string audioItemID)
    {
        AudioManager inst = MonoSingleton<AudioManager>.Instance;

        if (inst == null)
        {
            return;
        }

        inst.Stop(audioItemID);
    }

    public static void ChangeCategoryVolume(string category, float volume)
    {
        AudioManager inst = MonoSingleton<AudioManager>.Instance;

        if (inst == null)
        {
            return;
        }

        inst.SetCategoryVolume(category, volume);
    }

    public static float GetAudioCategoryVolume(string category)
    {
        AudioManager inst = MonoSingleton<AudioManager>.Instance;

        if (inst == null)
        {
            return 0f;
        }

        return inst.CategoryVolume(category);
    }

    public override void Init()
    {
        base.Init();

        ProfileData profile = MonoSingleton<ProfileManager>.Instance.ActiveProfile;

        _categoryVolumes[ProfileData.MusicCategoryName] = profile.MusicVolume;
        _categoryVolumes[ProfileData.SoundCategoryName] = profile.SoundVolume;
    }

    /// <summary>
    /// Plays the item from its start at its category's volume; an empty or unknown ID plays nothing.
    /// </summary>
    public void Play(string audioItemID)
    {
        if (string.IsNullOrEmpty(audioItemID))
        {
            return;
        }

        AudioItem item = AudioItems.Find(audioItem => audioItem.ID == audioItemID);

        if (item == null)
        {
            Debug.LogWarning("Audio item " + audioItemID + " is not in the audio manager.");
            return;
        }

        AudioSource source;

        if (!_audioSources.TryGetValue(audioItemID, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            _audioSources.Add(audioItemID, source);
        }

        source.clip = item.Clip;
        source.volume = CategoryVolume(item.Category);
        source.Play();
    }

    /// <summary>
    /// Stops the item if it was played.
    /// </summary>
    public void Stop(string audioItemID)
    {
        if (string.IsNullOrEmpty(audioItemID))
        {
            return;
        }

        AudioSource source;

        if (_audioSources.TryGetValue(audioItemID, out source))
        {
            source.Stop();
        }
    }

    public float CategoryVolume(string category)
    {
        float volume;

        if (_categoryVolumes.TryGetValue(category, out volume))
        {
            return volume;
        }

        return 1f;
    }

    /// <summary>
    /// Sets the category's volume, also on the sources of its items already played, so sound that is
    /// playing follows the change.
    /// </summary>
    public void SetCategoryVolume(string category, float volume)
    {
        _categoryVolumes[category] = volume;

        foreach (AudioItem item in AudioItems)
        {
            AudioSource source;

            if (item.Category == category && _audioSources.TryGetValue(item.ID, out source))
            {
                source.volume = volume;
            }
        }
    }
}
