using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene, the singletons and the ComponentManager are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and its own persistent-data folder.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string DataFolder;

    protected SceneTest()
    {
        UnityHost.Reset();
        DataFolder = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataFolder);
        UnityHost.PersistentDataPath = DataFolder;
        UnityHost.StreamingAssetsPath = DataFolder;
    }

    public void Dispose()
    {
        UnityHost.Reset();
        Directory.Delete(DataFolder, true);
    }

    /// <summary>
    /// A GameObject holding T, inactive at the root or under parent, as a scene is built before it is loaded.
    /// </summary>
    protected static T Build<T>(string id, Transform parent = null) where T : BaseArchitectureComponent
    {
        GameObject gameObject = new GameObject(id);
        if (parent == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.transform.parent = parent;
        }
        T component = gameObject.AddComponent<T>();
        component.ArchitectureComponentID = id;
        return component;
    }
}
