// Stand-in for UnityEngine's Random (Unity can't be had here): only the type, which a script names in a using alias; nothing draws from it.
namespace UnityEngine
{
    public static class Random
    {
    }
}
