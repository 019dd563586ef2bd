// Stand-in for UnityEngine.Assertions (Unity can't be had here): only the namespace, which a script names in a using, with its Assert type.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
