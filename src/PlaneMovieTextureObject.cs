/*
 * Scene component for a plane that shows a movie texture: it holds the movie settings (loop flag,
 * slice amount, duration, sound item, alternative animation textures and timings). It forwards
 * setting changes and play or stop requests to its controller when ObjectControll is a
 * PlaneMovieTextureObjectControll, passing LayerSystemCache.NowInScene as the in-scene flag. On
 * Start it warns about a zero duration or mismatched alternative lists, pushes the loop setting to
 * the controller, and starts playback if PlayOnStart is set. Playing also starts the named sound
 * through AudioManager, and stopping stops it; when the controller is of another type the
 * forwarded calls are skipped but IsPlaying still changes.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlaneMovieTextureObject : PlaneObjectVisual
{
	#region PRIVATE VARIABLES
	
	[SerializeField]
	private string _soundAudioItem = string.Empty;
	[SerializeField]
	private float _sliceAmount = 0.5f;
	[SerializeField]
	private bool _loop;
	[SerializeField]
	private bool _playOnStart;
	[SerializeField]
	private float _overridenDurationValue;
	[SerializeField]
	private bool _useStaticAnimationsOnAnDroidIOS = true;
	[SerializeField]
	private List<Texture2D> _alternativeAnimTextures = new List<Texture2D>();
    [SerializeField]
    private List<float> _alternativeAnimTiming = new List<float>();
	private bool _isPlaying;
	private int _timingForUpdateIndex;
	private List<float> _timingForUpdateFunction = new List<float>();
	private float _elapsedTime;
	private float _totalElapsedTime;
	
	#endregion PRIVATE VARIABLES

    #region PRIVATE PROPERTIES

    /// <summary>
    /// Recreates the list when serialization leaves the field null, so callers always receive a
    /// list.
    /// </summary>
    private List<float> TimingForUpdateFunction
	{
		get
		{
			if (_timingForUpdateFunction == null)
			{
				_timingForUpdateFunction = new List<float>();
			}
			return _timingForUpdateFunction;
		}
	}
	
	private int TimingForUpdateIndex
	{
		get { return _timingForUpdateIndex; }
		set	{ _timingForUpdateIndex = value; }
	}

    #endregion PRIVATE PROPERTIES

    #region PUBLIC PROPERTIES

    public bool UseStaticAnimationsOnAnDroidIOS
    {
        get { return _useStaticAnimationsOnAnDroidIOS; }
        set { _useStaticAnimationsOnAnDroidIOS = value; }
    }
    public float TotalElapsedTime
    {
        get { return _totalElapsedTime; }
        set { _totalElapsedTime = value; }
    }
    public float ElapsedTime
    {
        get { return _elapsedTime; }
        private set { _elapsedTime = value; }
    }
    /// <summary>
    /// Both alternative lists are recreated when null, so Start can compare their counts without a
    /// null check.
    /// </summary>
    public List<Texture2D> AlternativeAnimTextures
    {
        get
        {
            if (_alternativeAnimTextures == null)
            {
                _alternativeAnimTextures = new List<Texture2D>();
            }
            return _alternativeAnimTextures;
        }
        private set { _alternativeAnimTextures = value; }
    }
    public List<float> AlternativeAnimTiming
    {
        get
        {
            if (_alternativeAnimTiming == null)
            {
                _alternativeAnimTiming = new List<float>();
            }
            return _alternativeAnimTiming;
        }
        private set { _alternativeAnimTiming = value; }
    }
    public bool IsPlaying
    {
        get { return _isPlaying; }
        private set { _isPlaying = value; }
    }
    /// <summary>
    /// Setting Loop also calls the controller's NewMovieTextureInit, which hands the movie player
    /// its path and movie object along with the loop choice.
    /// </summary>
    public bool Loop
    {
        get { return _loop; }
        set 
        {
            _loop = value;
            if (ObjectControll is PlaneMovieTextureObjectControll)
            {
                ((PlaneMovieTextureObjectControll)ObjectControll).NewMovieTextureInit(_loop, LayerSystemCache.NowInScene);  
            }
        }
    }
    /// <summary>
    /// A null assignment is ignored and the previous item kept; an empty string is accepted.
    /// </summary>
    public string SoundAudioItem
    {
        get { return _soundAudioItem; }
        set
        {
            if (value == null)
            {
                return;
            }
            _soundAudioItem = value;
        }
    }
    public float SliceAmount
    {
        get { return _sliceAmount; }
        set
        {
            // Clamped to 0..1 before it is stored and sent to the controller's _SliceAmount shader
            // property: 1.4 becomes 1 and -0.2 becomes 0.
            _sliceAmount = Mathf.Clamp01(value);
            if (ObjectControll is PlaneMovieTextureObjectControll)
            {
                ((PlaneMovieTextureObjectControll)ObjectControll).NewSliceAmount(_sliceAmount, LayerSystemCache.NowInScene);
            }
        }
    }
    public bool PlayOnStart
    {
        get { return _playOnStart; }
        set { _playOnStart = value; }
    }
    public float TrueDurationValue
    {
        get { return _overridenDurationValue; }
        set
        {
            // Negative durations are stored as 0.
            _overridenDurationValue = Mathf.Max(0, value);
        }
    }
	
	#endregion PUBLIC PROPERTIES
	
	#region UNITY METHODS
	
    protected override void Start()
    {
        base.Start();
        // Negative inputs are clamped to 0 by the setter, so they also draw this warning.
        if (TrueDurationValue == 0)
        {
            Debug.LogWarning("MovieTexture " + this.name + " does not have set TruDurationValue!");
        }
        if (AlternativeAnimTextures.Count != AlternativeAnimTiming.Count)
        {
            Debug.LogWarning("MovieTexture " + this.name + " does not have the same count in AlterAnim textures and timing!");
        }
        // Assigns Loop to itself to run its setter, which gives the controller the serialized loop
        // value, path and movie object before any playback starts; the controller's load callback
        // reads that loop choice later.
        Loop = Loop;
        if (PlayOnStart)
        {
            PlayMovieTexture();
        }
		
    }
	
	protected override void Update()
	{
		base.Update();
		if (!IsPlaying)
		{
			return;	
		}
	}
	
	#endregion UNITY METHODS
	
	#region OVERRIDEN METHODS
	
	public override bool CollisionOccured (Vector3 worldPointOfCollision)
	{
		return base.CollisionOccured (worldPointOfCollision);
	}
	
	#endregion
	
	#region PUBLIC METHODS
	
	/// <summary>
	/// The sound starts first, then the controller begins an asynchronous load; IsPlaying turns
	/// true at once, not when the load finishes.
	/// </summary>
	public void PlayMovieTexture()
	{
		AudioManager.PlaySound(SoundAudioItem);
        if (ObjectControll is PlaneMovieTextureObjectControll)
			((PlaneMovieTextureObjectControll)ObjectControll).MovieTexturePlay(LayerSystemCache.NowInScene);
		IsPlaying = true;
	}
	
	public void StopMovieTexture()
	{
		AudioManager.StopSound(SoundAudioItem);
        if (ObjectControll is PlaneMovieTextureObjectControll)
			((PlaneMovieTextureObjectControll)ObjectControll).MovieTextureStop(LayerSystemCache.NowInScene);
        IsPlaying = false;
	}
	
	/// <summary>
	/// A full stop followed by a new play, which makes the controller load the movie again.
	/// </summary>
	public void ResetMovieTexture()
	{
		StopMovieTexture ();
		PlayMovieTexture();
	}

    /// <summary>
    /// A looping movie without a set duration reports 0.01 instead of 0; otherwise the stored
    /// duration, 0 included, is returned. Example: Loop true with TrueDurationValue 0 gives 0.01,
    /// Loop false gives 0.
    /// </summary>
    public float GetMovieTextureDuration()
    {
        if (Loop && TrueDurationValue == 0)
        {
            return 0.01f;
        }
        return TrueDurationValue;
    }
	
		
	#endregion
}
