/*
 * Surface furniture holds the item slots placed on it and picks either its first slot or the slot
 * tied to a given transform.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    public class Surface : Furniture, IOccupiable<SurfacePosition, Item>
    {
        [SerializeField] private List<SurfacePosition> positions;

        public void OnValidate()
        {
            base.OnValidate();

            // Fills the list from child SurfacePosition components only while it is empty, so a
            // list set in the inspector is kept.
            if (positions.Count == 0)
            {
                positions = GetComponentsInChildren<SurfacePosition>()?.ToList();
            }
        }

        public List<SurfacePosition> Positions
        {
            get => positions;
        }

        public SurfacePosition GetPosition(Transform transform = null)
        {
            if (transform == null)
            {
                // With no transform, the first slot is returned, or null for an empty list.
                return Positions.FirstOrDefault();
            }
            else
            {
                // A slot matches when its non-empty groundLevelPositions array has an entry equal
                // to the transform; the found entry is tested as a boolean.
                return Positions.FirstOrDefault(z => z.groundLevelPositions != null && z.groundLevelPositions.Length != 0 && z.groundLevelPositions.FirstOrDefault(x => x.Equals(transform)));
            }
        }
    }
}
