/*
 * Controller that ties a plane to an SPluginsMovieTexture component on the same object and sets
 * the shader properties the movie material reads. Playback runs in order: NewMovieTextureInit
 * stores the loop choice and copies the movie path and object into the player, MovieTexturePlay
 * starts an asynchronous load, and OnLoadCompleted sets looping, starts playback and, at the end
 * of that frame, marks the texture valid through _ValidTexture. Player calls happen only when
 * inScene is true and the game is playing, and each method that needs the player returns quietly
 * if the component is absent.
 */
using UnityEngine; 
using System.Collections;
using SPlugins;

public class PlaneMovieTextureObjectControll : BasePlaneObjectControll 
{

    /// <summary>
    /// Movie object and path handed to the player in NewMovieTextureInit; the same path is what
    /// MovieTexturePlay loads.
    /// </summary>
    public Object PcMovieTexture = null;
    public string PcMovieTexturePathForPlugin = string.Empty;
    /// <summary>
    /// Loop choice kept from NewMovieTextureInit until the OnLoadCompleted callback; false until
    /// init has run in play mode.
    /// </summary>
    private bool ShouldLoop;
	
	public override void NewLayerSize(Vector2 newSize, Vector2 scale)
	{
        // Each axis is size times scale, with depth fixed at 0.01: size (4, 2) and scale (0.5, 1)
        // give (2, 2, 0.01).
        transform.localScale = new Vector3(newSize.x * scale.x, newSize.y * scale.y, 0.01f);
	}
	
	public override float GetAlphaAtUV(Vector2 uv)
    {
		return base.GetAlphaAtUV(uv);
	}
	
	public override void NewHiddenValue(bool value)
    {
        if (renderer != null)
        {
            // Hiding only stops drawing; the GameObject and its other components stay active.
            renderer.enabled = !value;    
        }
	}

    public void NewSliceAmount(float value, bool inScene)
    {
        SetShaderFloatProperty("_SliceAmount", value, inScene);
    }
	
	public void MovieValidTexture(bool isValid, bool inScene)
	{
		if (isValid)
		{
			SetShaderFloatProperty("_ValidTexture", 1f, inScene);	
		}
		else
		{
			SetShaderFloatProperty("_ValidTexture", 0f, inScene);	
		}
	}
	
	/// <summary>
	/// A null texture marks the material as having no valid texture by setting _ValidTexture to 0.
	/// </summary>
	public void UpdateAlternativeTextureToMaterial(Texture2D texture, bool inScene)
	{
		if (texture == null)
		{
			MovieValidTexture(false, inScene);
			return;
		}
	}

    public void NewMovieTextureInit(bool loop, bool inScene)
    {
        SPluginsMovieTexture movieTexturePlayer = GetComponent<SPluginsMovieTexture>();
        if (movieTexturePlayer == null)
        {
            return;
        }
        
        if (inScene)
        {
            if (Application.isPlaying)
            {
                ShouldLoop = loop;
                movieTexturePlayer.movieFileFullPathRelativeToTheStreamingAssets = PcMovieTexturePathForPlugin;
                movieTexturePlayer.movieTextureObject = PcMovieTexture;
            }
        }
    }
    void OnLoadCompleted(
        SPlugins.MovieTexture.AbstractMovieTextureComponent.ResultType resultType, string resultDesc)
    {
        SPluginsMovieTexture movieTexturePlayer = GetComponent<SPluginsMovieTexture>();
        if (movieTexturePlayer == null)
            return;
        // Only a successful load reaches playback; on failure the result is logged and
        // _ValidTexture keeps its previous value.
        if (resultType == SPlugins.MovieTexture.AbstractMovieTextureComponent.ResultType.SUCCEEDED)
        {
            movieTexturePlayer.SetLooping(ShouldLoop);
            movieTexturePlayer.Play(OnPlayCompleted);
            // The valid flag is raised after the end of the frame in which playback started.
            StartCoroutine(WaitForFrame());
        }
        else
        {
            Debug.Log("Result: " + resultType
                + " DESC: " + resultDesc);
        }
    }

    void OnPlayCompleted(
        SPlugins.MovieTexture.AbstractMovieTextureComponent.CompletedType completedType)
    {
    }

    IEnumerator WaitForFrame()
    {
        yield return new WaitForEndOfFrame();
        // inScene is passed as true here, so the flag goes through renderer.material while the
        // game is playing.
        MovieValidTexture(true, true);
    }
    /// <summary>
    /// Builds a full path from a file name: when the data path contains ".obb" the file is taken
    /// from persistentDataPath, otherwise from streamingAssetsPath, so "intro.mp4" becomes
    /// streamingAssetsPath + "/intro.mp4".
    /// </summary>
    string CorrectMoviePath(string filename)
    {
        if (Application.dataPath.Contains(".obb"))
        {
            filename = Application.persistentDataPath + "/" + filename;
        }
        else
        {
            filename = Application.streamingAssetsPath + "/" + filename;
        }
        return filename;
    }
    string CorrectMoviePathForOBB(string filename)
    {
        return Application.persistentDataPath + "/" + filename;
    }
    bool IsOBBInDataPath()
    {
        return Application.dataPath.Contains(".obb");
    }
	
	public void MovieTexturePlay(bool inScene)
	{
        SPluginsMovieTexture movieTexturePlayer = GetComponent<SPluginsMovieTexture>();
        if (movieTexturePlayer == null)
        {
            return;
        }
        if (inScene)
        {
            if (Application.isPlaying)
            {
                // Each call starts a new asynchronous load of the stored path, with
                // OnLoadCompleted as its callback.
                movieTexturePlayer.LoadAsync(PcMovieTexturePathForPlugin, this.OnLoadCompleted);
            }
        }
	}
	
	public void MovieTextureStop(bool inScene)
	{
        SPluginsMovieTexture movieTexturePlayer = GetComponent<SPluginsMovieTexture>();
        if (movieTexturePlayer == null)
        {
            return;
        }
        if (inScene)
        {
            if (Application.isPlaying)
            {
                movieTexturePlayer.Stop();
            }
        }
	}
}
