// Stand-in for UnityEngine's SendMessageOptions (Unity can't be had here).
namespace UnityEngine
{
    /// <summary>
    /// Whether SendMessage logs an error when no component has the method.
    /// </summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
