// Stand-in for UnityEngine's ScriptableObject (Unity can't be had here): a data object that is not attached to a game object.
namespace UnityEngine
{
    /// <summary>
    /// A data object that lives outside the scene hierarchy.
    /// </summary>
    public class ScriptableObject : Object
    {
    }
}
