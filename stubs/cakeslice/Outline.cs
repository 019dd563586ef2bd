// Stand-in for cakeslice's Outline (the outline effect can't be had here): only its enabled flag; nothing is drawn.
using UnityEngine;

namespace cakeslice
{
    public class Outline : MonoBehaviour
    {
    }
}
