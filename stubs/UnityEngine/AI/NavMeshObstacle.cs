// Stand-in for UnityEngine.AI's NavMeshObstacle (Unity can't be had here): only its enabled flag; nothing is carved.
namespace UnityEngine.AI
{
    public class NavMeshObstacle : Behaviour
    {
    }
}
