/*
 * Seat furniture keeps a list of its child seat positions, rebuilt on each editor validation, and
 * finds one by its transform.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    public class Seat : Furniture, IOccupiable<SeatPosition, Character>
    {
        [SerializeField] private List<SeatPosition> positions;

        public void OnValidate()
        {
            base.OnValidate();
            // Replacing the list each time keeps it in step with added or removed child
            // SeatPosition components.
            positions = GetComponentsInChildren<SeatPosition>()?.ToList();
        }

        public List<SeatPosition> Positions
        {
            get => positions;
        }

        public SeatPosition GetPosition(Transform transform)
        {
            // Gives null when no position's transform equals the given one.
            return Positions.FirstOrDefault(z => z.transform.Equals(transform));
        }
    }
}
