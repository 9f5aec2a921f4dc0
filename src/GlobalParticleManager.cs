using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Named particle systems shared by the whole scene. A particle system's name is the name of its
/// GameObject.
/// </summary>
public class GlobalParticleManager : MonoSingleton<GlobalParticleManager>
{
    [SerializeField]
    private List<ParticleSystem> _globalParticles = new List<ParticleSystem>();

    /// <summary>
    /// Pomenovane casticove systemy
    /// </summary>
    public List<ParticleSystem> GlobalParticles
    {
        get
        {
            if (_globalParticles == null)
            {
                _globalParticles = new List<ParticleSystem>();
            }
            return _globalParticles;
        }
    }

    /// <summary>
    /// Moves the first particle system of that name to the world position and plays it. An
    /// unknown name plays nothing.
    /// </summary>
    public void ShowGlobalParticle(string particleName, Vector3 position)
    {
        foreach (ParticleSystem particle in GlobalParticles)
        {
            if (particle != null && particle.gameObject.name == particleName)
            {
                particle.transform.position = position;
                particle.Play();
                return;
            }
        }
    }

    /// <summary>
    /// The mouse's point in the world, through the main camera.
    /// </summary>
    public static Vector3 MousePositionForGlobalParticle()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
