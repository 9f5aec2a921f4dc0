/*
 * Declares the partial class implementing IJavaObject, with an empty public parameterless
 * constructor.
 */
using UnityEngine;
using SPlugins.MovieTexture;


public partial class SPluginsAndroidJavaObjectImpl:IJavaObject
{
    public SPluginsAndroidJavaObjectImpl()
    {
    }
}
