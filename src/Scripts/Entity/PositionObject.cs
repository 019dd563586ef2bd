using Renlavex.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Entities
{
    public class PositionObject
    {

        // represents the pair of objects (one entity - one location)
        private GameObject target;     // target/source entity
        private GameObject position;   // position/place the target will be moved to
        private int positionIndex;   // position that source will be moved to if the position is a container

        private bool rightHand;        // if its te left hand or the right hand - can be removed or extended
        private GameObject random;     // object will be placed on a random location of the specified parent

        public PositionObject(GameObject target, GameObject position, string hand = "left", int positionIndex = -1)
        {
            this.target = target;
            this.position = position;
            this.positionIndex = positionIndex;
            // Any value other than exactly "left", including null or "Left", selects the right
            // hand.
            rightHand = hand == "left" ? false : true;
        }

        /// <summary>
        /// Items are checked before places, so an item is never teleported. Returns null on success
        /// and also when the target is banished.
        /// </summary>
        public string Handle()
        {
            string error = null;
            if (!position)
            {
                target.Banish(); // remove the target, because no "session" has been made (the target is undefined)
            }
            else if (target.Item())
            {
                // An item given a character is held; anything else is put on a surface.
                if (position.Character())
                {
                    Hold(position);
                }
                else
                {
                    error = PutOnSurface(position);
                }
            }
            else if (position.Place())
            {
                error = Teleport(position);
            }
            else if (position.CurrentPlace())
            {
                // The position lies inside a place: move there and parent to the place itself.
                error = Teleport(position.CurrentPlace().gameObject, position);
            }
            else
            {
                target.Banish(); // remove the target, because no "session" has been made (the target is not PUTable or HOLDable  or doest not have a POSITION)
            }

            return error; // simply returns error
        }

        // puts the item inside a surface position
        private string PutOnSurface(GameObject position)
        {

            Surface surface = null;
            SurfacePosition p = null;
            Item item = target.Item();
            // A surface on the object itself gives its first slot; on a parent, the slot listing
            // this transform.
            if (surface = position.GetComponent<Surface>())
            {
                p = surface.GetPosition();
            }
            else if (surface = position.GetComponentInParent<Surface>())
            {
                p = surface.GetPosition(position.transform);
            }

            // No slot found is not reported as an error: the item is removed instead.
            if (!p)
            {
                target.Banish();
                return null;
            }
            else if (!p.CanOccupy(item))
            {
                return "The surface is already occupied by another entity";
            }

            // Parent first so the zeroed local pose puts the item at the slot's origin before the
            // offset is applied.
            item.transform.SetParent(p.transform);
            item.transform.localRotation = new Quaternion();
            item.transform.localPosition = Vector3.zero;
            p.Occupy(item);
            item.AdjustSurfaceOffset();

            return null;
        }

        // teloport the target
        private string Teleport(GameObject location, GameObject position = null)
        {
            Transform target_position = FindPosition(location, ref position); // find the position in the "location"

            if (!target_position)
            {
                return "The specified target is not a valid position";
            }
            else
            {
                Vector3 newposition = target_position.position;

                Character character = target.Character();
                if (character)
                {
                    // Stand up before moving, and point the controls at the new spot so the
                    // character returns there.
                    character.StandUp();
                    character.controls.returnToPosition = true;
                    character.controls.returnPosition = newposition;
                }

                this.target.transform.position = newposition;
                this.target.transform.rotation = target_position.rotation;
                // SetParent keeps the world pose by default, so the position and rotation set
                // above survive reparenting.
                this.target.transform.SetParent(location.transform);
            }

            return null;
        }

        // finds the position in a location
        private Transform FindPosition(GameObject location, ref GameObject position)
        {
            Transform target_position = null;
            // A Position component, or a non-entity object, is used as is. Other entities give a
            // path portal's In or their DefaultPosition.
            if (position)
            {
                target_position = position.transform;
                if (!position.GetComponent<Position>())
                {
                    if (position.Entity() != null)
                    {
                        if (position.GetComponent<Portal>() && position.GetComponent<Portal>().isPath)
                        { // tele to [path] location => bottom non-chained verb location
                            target_position = position.GetComponent<Portal>().In;
                        }
                        else
                        {
                            target_position = position.Entity().DefaultPosition;
                        }
                    }
                }
            }
            else if (location.Place())
            {
                target_position = location.Place().Spawn;
            }

            return target_position;
        }

        // controls where to hold
        private void Hold(GameObject character)
        {
            if (rightHand)
            {
                character.Character().HoldRight(target);
            }
            else
            {
                character.Character().HoldLeft(target);
            }
        }

        private static Dictionary<Transform, Dictionary<int, GameObject>> usedPositions = new Dictionary<Transform, Dictionary<int, GameObject>>();
    }
}
