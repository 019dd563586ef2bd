using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// A spot that one entity at a time can take: a seat's place for a character, a surface's place for an item.
    /// </summary>
    public class OccupiedPosition<E> : MonoBehaviour where E : Entity
    {
        private E occupant;

        /// <summary>
        /// The entity on the position; null when it is free. An occupant that has left the position no longer holds it.
        /// </summary>
        public E Occupant
        {
            get
            {
                if (occupant && occupant is IPlaceable<E> placeable && placeable.GetOccupiedPosition() != this)
                {
                    occupant = null;
                }

                return occupant;
            }
        }

        // free, or already taken by the entity
        public bool CanOccupy(E entity)
        {
            return !Occupant || Occupant == entity;
        }

        public virtual void Occupy(E entity)
        {
            occupant = entity;
        }
    }
}
