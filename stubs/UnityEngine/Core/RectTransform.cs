// Stand-in for UnityEngine's RectTransform (Unity can't be had here): a UI transform with a size; it positions like a Transform.
namespace UnityEngine
{
    /// <summary>
    /// The transform of a UI object: a Transform with a size and an anchored position that nothing lays out.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
