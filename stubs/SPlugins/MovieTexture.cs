// Stand-in for the SPlugins movie-texture plug-in: a plain replacement that lets the scripts build
// and run without the native player. It decodes nothing; it checks that the movie file exists and
// keeps the player's state.
using System;
using System.IO;
using UnityEngine;

namespace SPlugins.MovieTexture
{
    /// <summary>Stand-in: the result and completion kinds the plug-in reports.</summary>
    public abstract class AbstractMovieTextureComponent : MonoBehaviour
    {
        public enum ResultType { SUCCEEDED, FAILED }

        public enum CompletedType { COMPLETED, STOPPED }
    }

    /// <summary>Stand-in: the plug-in's Java bridge, no members.</summary>
    public interface IJavaObject
    {
    }
}

namespace SPlugins
{
    using SPlugins.MovieTexture;

    /// <summary>Stand-in for the plug-in's movie player component.</summary>
    public class SPluginsMovieTexture : AbstractMovieTextureComponent
    {
        public string movieFileFullPathRelativeToTheStreamingAssets = string.Empty;
        public UnityEngine.Object movieTextureObject;

        public bool IsLooping { get; private set; }
        public bool IsPlaying { get; private set; }
        public string LoadedPath { get; private set; }

        private Action<CompletedType> _onPlayCompleted;

        /// <summary>Loads the movie: SUCCEEDED when the file exists under streamingAssetsPath.</summary>
        public void LoadAsync(string path, Action<ResultType, string> onLoadCompleted)
        {
            string fullPath = Path.Combine(Application.streamingAssetsPath, path ?? string.Empty);
            if (string.IsNullOrEmpty(path) || !File.Exists(fullPath))
            {
                LoadedPath = null;
                onLoadCompleted(ResultType.FAILED, "File not found: " + fullPath);
                return;
            }
            LoadedPath = fullPath;
            onLoadCompleted(ResultType.SUCCEEDED, string.Empty);
        }

        public void SetLooping(bool loop)
        {
            IsLooping = loop;
        }

        public void Play(Action<CompletedType> onPlayCompleted)
        {
            _onPlayCompleted = onPlayCompleted;
            IsPlaying = LoadedPath != null;
        }

        public void Stop()
        {
            bool wasPlaying = IsPlaying;
            IsPlaying = false;
            if (wasPlaying && _onPlayCompleted != null)
            {
                _onPlayCompleted(CompletedType.STOPPED);
            }
        }
    }
}
