using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// The spot of a surface where an item lies, with the spots on the ground from which a character reaches it.
    /// </summary>
    public class SurfacePosition : OccupiedPosition<Item>
    {
        public Transform[] groundLevelPositions;

        // the ground-level position nearest to relative; the position itself when it has none
        public Transform GetGroundPosition(Transform relative)
        {
            Transform nearest = transform;
            float distance = float.MaxValue;

            foreach (Transform position in groundLevelPositions)
            {
                if (Vector3.Distance(relative.position, position.position) < distance)
                {
                    nearest = position;
                    distance = Vector3.Distance(relative.position, position.position);
                }
            }

            return nearest;
        }
    }
}
