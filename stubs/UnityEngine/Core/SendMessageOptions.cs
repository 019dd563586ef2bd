// Stand-in for UnityEngine's SendMessageOptions (Unity can't be had here).
namespace UnityEngine
{
    /// <summary>
    /// Whether SendMessage logs an error when no component has the method: the stand-in only sends messages that need no receiver.
    /// </summary>
    public enum SendMessageOptions
    {
        DontRequireReceiver = 1
    }
}
