// Stand-in for UnityEngine's Canvas (Unity can't be had here): the root of a UI, with its world camera; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
