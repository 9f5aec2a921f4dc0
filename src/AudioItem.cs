using System;
using UnityEngine;

/// <summary>
/// A sound the AudioManager can play: its ID, the clip and the volume category it belongs to.
/// </summary>
[Serializable]
public class AudioItem
{
    [SerializeField]
    private string _id = string.Empty;

    [SerializeField]
    private AudioClip _clip;

    [SerializeField]
    private string _category = string.Empty;

    /// <summary>
    /// Name that PlaySound and StopSound are called with.
    /// </summary>
    public string ID
    {
        get { return _id; }
        set { _id = value; }
    }

    public AudioClip Clip
    {
        get { return _clip; }
        set { _clip = value; }
    }

    /// <summary>
    /// Volume category, for example ProfileData.MusicCategoryName or ProfileData.SoundCategoryName.
    /// </summary>
    public string Category
    {
        get { return _category; }
        set { _category = value; }
    }
}
