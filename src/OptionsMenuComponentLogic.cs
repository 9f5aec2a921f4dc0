using System;
using UnityEngine;

/// <summary>
/// Logika komponenty OptionsMenu. <see cref="OptionsMenuComponent"/>
/// <remarks>
/// Je nutne zadat vzhlad a rozmiestnitenie komponenty pomocou GUISkin komponentov ktore sa nachadzajun v projekte v priecinku Components/ProjectWendigo/MainMenu
/// </remarks>
/// <example>
/// Toto GUISkin sa da priradit O sliderom, tj vzhlad slaidra, ze aky je jeho gombik a jeho pozadie.
/// </example>
/// </summary>
public class OptionsMenuComponentLogic : WithGUIElementsComponentLogic
{
    /// <summary>
    /// When no skin is assigned, OnGUI falls back to the default slider style.
    /// </summary>
    [SerializeField]
    private GUISkin _optionsMenuGuiSkin;

    /// <summary>
    /// Object zodpovedny za vzhlad komponenty
    /// </summary>
    public GUISkin OptionsMenuGuiSkin
    {
        get { return _optionsMenuGuiSkin; }
        set { _optionsMenuGuiSkin = value; }
    }

    [SerializeField]
    private Vector2 _BarSize;

    /// <summary>
    /// Velkost slajdra
    /// </summary>
    public Vector2 BarSize
    {
        get { return _BarSize; }
        set { _BarSize = value; }
    }

    [SerializeField]
    private Vector2 _musicBarCenter;
    /// <summary>
    /// Stred komponenty(slajdra) obzvlast pre MusicBar
    /// </summary>
    public Vector2 MusicBarCenter
    {
        get { return _musicBarCenter; }
        set { _musicBarCenter = value; }
    }

    [SerializeField]
    private Vector2 _soundsBarCenter;
    /// <summary>
    /// Stred komponenty(slajdra) obzvlast pre SoundBar
    /// </summary>
    public Vector2 SoundsBarCenter
    {
        get { return _soundsBarCenter; }
        set { _soundsBarCenter = value; }
    }

    private float _actualMusicValue;
    /// <summary>
    /// Hodnota nastavenia hlasitosti hudby.
    /// </summary>
    private float ActualMusicValue
    {
        get { return _actualMusicValue; }
        set {
             // Volume is applied and the profiles list is saved only when the value actually
             // changes, so redrawing the sliders every frame writes nothing.
             if(value != _actualMusicValue)
             {
                 AudioManager.ChangeCategoryVolume(ProfileData.MusicCategoryName, value);  // audio management
                 // This requires an active profile; with none, the first change of value fails
                 // here.
                 MonoSingleton<ProfileManager>.Instance.ActiveProfile.MusicVolume = value;
                 MonoSingleton<ProfileManager>.Instance.SaveProfilesList();
             }

             _actualMusicValue = value; 
        }
    }

    private float _actualSoundsValue;

    /// <summary>
    /// Hodnota nastavenia hlasitosti zvukov.
    /// </summary>
    private float ActualSoundsValue
    {
        get { return _actualSoundsValue; }
        set {
            if (value != _actualSoundsValue)
            {
                AudioManager.ChangeCategoryVolume(ProfileData.SoundCategoryName, value);   // audio management 
                MonoSingleton<ProfileManager>.Instance.ActiveProfile.SoundVolume = value;
                MonoSingleton<ProfileManager>.Instance.SaveProfilesList();
            }
        
            _actualSoundsValue = value; 
        }
    }
    private Rect _musicBarRect;
    private Rect _soundsBarRect;

    /// <summary>
    /// Lazava inicializacia
    /// </summary>
    public override void Start()
    {
        base.Start();

        // Reading the current category volume in Start also writes it into the active profile,
        // because the value differs from the initial 0; a stored volume of exactly 0 causes no
        // save.
        ActualMusicValue = AudioManager.GetAudioCategoryVolume(ProfileData.MusicCategoryName);
        ActualSoundsValue = AudioManager.GetAudioCategoryVolume(ProfileData.SoundCategoryName);

        scaling = new Vector3((float)Screen.width / 1280, (float)Screen.height / 768, 1f);
        // The bar rectangles are fixed in Start and placed in 1280x768 reference coordinates, like
        // the input field in the profile menu.
        _musicBarRect = new Rect(MusicBarCenter.x - BarSize.x / 2, MusicBarCenter.y - BarSize.y / 2, BarSize.x, BarSize.y);
        _soundsBarRect = new Rect(SoundsBarCenter.x - BarSize.x / 2, SoundsBarCenter.y - BarSize.y / 2, BarSize.x, BarSize.y);
    }

    private Vector3 scaling;

    public override void Update()
    {
        base.Update();
        // pick info from screen sizes
        scaling = new Vector3((float)Screen.width / 1280, (float)Screen.height / 768, 1f);
    }

    /// <summary>
    /// Poskytne vykreslovanie vzhladu komponenty
    /// </summary>
    public void OnGUI()
    {
        base.OnGUI();

        // Sliders are laid out in reference space and scaled to the actual screen size.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scaling);

        if (OptionsMenuGuiSkin != null)
        {
            // The slider range is 0 to 1, so stored volumes always stay in that range.
            ActualMusicValue = (GUI.HorizontalSlider(_musicBarRect, ActualMusicValue, 0.0F, 1.0F,
                                                                         OptionsMenuGuiSkin.horizontalSlider,
                                                                         OptionsMenuGuiSkin.horizontalSliderThumb ));

            ActualSoundsValue = (GUI.HorizontalSlider(_soundsBarRect, ActualSoundsValue, 0.0F, 1.0F, // returns: hodnota slider
                                                                         OptionsMenuGuiSkin.horizontalSlider,  // [nastavenia skin];preference skin
                                                                         OptionsMenuGuiSkin.horizontalSliderThumb));
        }
        else
        {
            ActualMusicValue = (GUI.HorizontalSlider(_musicBarRect, ActualMusicValue, 0.0F, 1.0F));
            ActualSoundsValue = (GUI.HorizontalSlider(_soundsBarRect, ActualSoundsValue, 0.0F, 1.0F));
        }	
    }
}
