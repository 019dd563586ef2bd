using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// Marks a spot beside an interactable where a character stands to use it (see Interactable.Arrow).
    /// </summary>
    public class Arrow : MonoBehaviour
    {
    }
}
