// Stand-in for UnityEngine's Gizmos (Unity can't be had here): nothing is drawn.
namespace UnityEngine
{
    /// <summary>
    /// Editor drawing; does nothing here.
    /// </summary>
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
