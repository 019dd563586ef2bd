// Stand-in for UnityEngine's RectTransform (Unity can't be had here): a UI transform with a size; it positions like a Transform.
namespace UnityEngine
{
    /// <summary>
    /// The transform of a UI object: a Transform with a size that nothing lays out.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}
