// Stand-in for UnityEngine.Animations (Unity can't be had here): only the namespace, which a script names in a using, with its Axis type.
namespace UnityEngine.Animations
{
    public enum Axis
    {
    }
}
