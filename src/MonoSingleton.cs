using UnityEngine;

/// <summary>
/// Jedinacik medzi komponentami sceny
/// </summary>
/// <remarks>
/// Instance is the scene's T when there is one, else a new GameObject holding T. Init runs once,
/// when the instance is set up.
/// </remarks>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    private bool _initialised;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                T found = (T)FindObjectOfType(typeof(T));
                if (found == null)
                {
                    // AddComponent runs Awake, which sets the instance up.
                    found = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                SetUp(found);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Answers without creating an instance.
    /// </summary>
    public static bool InstanceIsNull()
    {
        return _instance == null;
    }

    private static void SetUp(T instance)
    {
        _instance = instance;
        if (!instance._initialised)
        {
            // Marked first, so an Init that reads Instance does not run Init again.
            instance._initialised = true;
            instance.Init();
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null || _instance == this)
        {
            SetUp((T)this);
        }
    }

    public virtual void Init()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
