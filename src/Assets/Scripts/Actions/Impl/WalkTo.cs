/*
 * Walks a character to a target entity, position, portal or place in its current place, and
 * succeeds when the character is close enough on the ground plane. Construction checks that the
 * target is in the character's place. OnStart fails if the lock check reports the character in
 * use, succeeds immediately when the character is already there, and otherwise starts moving and
 * listens to Messenger. OnUpdate re-resolves the target, turns toward the stand-point chosen by
 * Position and re-issues the move every frame. Success and stop set returnToPosition; failure
 * enables the nav-mesh obstacle.
 */
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using UnityEngine;

namespace Renlavex.Actions
{
    [Serializable()]
    public class WalkTo : Action
    {
        /// <summary>
        /// Base arrival distance in world units on the XZ plane.
        /// </summary>
        private const float DISTANCETHRESHOLD = 0.05f;

        Character character;
        GameObject target;
        /// <summary>
        /// Set by the TryMoveTo completion callback and cleared before every new move request.
        /// Success therefore requires a move that has finished since the last request.
        /// </summary>
        bool canSucceed;
        /// <summary>
        /// Number of "stopped walking" messages tolerated while short of the target before the
        /// action fails as blocked.
        /// </summary>
        readonly int stopThreshold = 5;
        int stopCounter;

        public override string Name => "WalkTo";

        public override int ArgumentCount => 2;

        [Arguments(typeof(Character), typeof(IPosition))]
        public WalkTo(params string[] arguments): base(arguments)
        {
            character = Place.Find(arguments[0]).Character();
            target = Place.Find(arguments[1], character.CurrentPlace);
            if (!target) throw new ActionArgumentException(this, "Target must be in the same place as the character", arguments[1]);
        }

        /// <summary>
        /// Drops the height so that arrival is measured on the ground plane only.
        /// </summary>
        public Vector3 ZeroY(Vector3 t)
        {
            return new Vector3(t.x, 0, t.z);
        }

        /// <summary>
        /// The threshold is six times looser (0.3) for places, for Position objects that are not
        /// entities and for path portals, and 0.05 for everything else. &amp;&amp; binds tighter
        /// than || in this condition.
        /// </summary>
        private float threshold
        {
            get { return DISTANCETHRESHOLD * 
                    ((target.Place() || target.Entity() == null && target.GetComponent<global::Renlavex.Entities.Position>() || (target.GetComponent<Portal>() && target.GetComponent<Portal>().isPath)) ? 6 : 1) ; 
            }
        }

        /// <summary>
        /// For a character at (1, 0, 1) and a stand-point at (1.2, 3, 1), the ground distance is
        /// 0.2. That passes the 0.3 threshold but not 0.05.
        /// </summary>
        private bool reachCondition => Vector3.Distance(ZeroY(character.transform.position), ZeroY(Position(character.transform).position)) < threshold;

        protected override void OnStart()
        {
            // The lock is checked again on every update, so the action also fails if the character
            // is taken mid-walk.
            if (Locks.IsLocked(Arguments[0], root))
            {
                Fail("Character is being used by another action");
                return;
            }

            character = Place.Find(Arguments[0]).Character();
            // The target is resolved here without a place restriction. OnUpdate narrows it to the
            // character's current place each frame.
            target = Place.Find(Arguments[1]);

            // Keyboard input during the walk is routed to StopMoving, which fails the action.
            character.controls.onKeyboardInterrupted = StopMoving;
            character.animation.StopPlayingAnimation();

            // A character target also counts as reached when the walker already stands inside its
            // BoxCollider bounds.
            if (reachCondition ||
                target.Character() 
                && target.GetComponent<BoxCollider>().bounds.Contains(character.transform.position))
            {
                Succeed();
                return;
            }

            canSucceed = false;
            character.TryMoveTo(Position(character.transform).transform.position, () => { canSucceed = true; });
            stopCounter = 0;
            Messenger.Listen += OnStoppedWalking;
        }

        /// <summary>
        /// Handles Messenger lines while running. An "input arrived" line for this walker and
        /// target succeeds, and so does standing inside a character target's child BoxCollider. A
        /// "stopped walking" line that mentions the walker counts toward stopThreshold when neither
        /// walker nor target is locked and the target is not yet reached. The sixth such line fails
        /// the action.
        /// </summary>
        private void OnStoppedWalking(string format, bool send, bool log = false)
        {
            if (Status == Status.Running)
            {
                if (target.Character() && format.Equals(string.Format("input arrived {0} position {1}", character.name, target.name)))
                {
                    Succeed();
                    return;
                }

                if (target.Character() && 
                    target.GetComponentInChildren<BoxCollider>().Contains(character.transform.position))
                {
                    Succeed();
                    return;
                }

                else if (format.Contains(character.name) && format.ToLower().Contains("stopped walking")
                    && !Locks.IsLocked(character.name, root) && !Locks.IsLocked(target.name, root)  
                    && !reachCondition)
                {
                    if (stopCounter < stopThreshold)
                    {
                        stopCounter++;
                    }
                    else Fail("The path to the target is blocked");
                }
            }
        }

        private void StopMoving()
        {
            if (Status == Status.Running)
            {
                Fail("Action was interrupted by keyboard input");
            }
        }

        /// <summary>
        /// Picks the point to walk to. A surface slot uses its ground position; otherwise an
        /// interactable uses its arrow relative to the walker, or the entity's default position if
        /// there is no arrow. Failing those, a place uses its spawn point, and anything else uses
        /// its own transform. An interactable with neither an arrow nor an Entity returns null.
        /// </summary>
        private Transform Position(Transform relative){
            Transform pos = null;
            global::Renlavex.Entities.Surface surface = target.GetComponentInParent<Surface>();
            SurfacePosition sPos = null;

            if (surface && (sPos = surface.GetPosition(target.transform)))
            {
                pos = sPos.GetGroundPosition(relative);
            }
            else if(target.Interactable())
            {
                Transform i;
                if ((i = target.Interactable().Arrow(relative)) != null)
                {
                    pos = i;
                }
                else if(target.Entity())
                {
                    pos = target.Entity().DefaultPosition;
                }
            }
            else if (target.Place())
            {
                pos = target.Place().Spawn;
            }
            else
            {
                pos = target.transform;
            }

            return pos;
        }

        protected override void OnUpdate()
        {
            if(Status == Status.Running)
            {
                if (Locks.IsLocked(Arguments[0], root))
                {
                    Fail("Character is being used by another action");
                    return;
                }

                // Re-finding the target by name in the current place each frame fails the action
                // if the target has moved to another place or been removed.
                target = Place.Find(target.name, character.CurrentPlace);
                if (!target)
                {
                    Fail("Specified target is no longer in the place");
                    return;
                }

                UpdateRotation(Position(character.transform));
                
                // Both conditions are needed: being within the threshold and having the previous
                // move report completion.
                if (reachCondition && canSucceed)
                {
                    Succeed();
                    return;
                }
                canSucceed = false;
                // A fresh move is requested every frame until arrival. canSucceed is cleared
                // first, so only the completion of this request can set it again.
                character.TryMoveTo(Position(character.transform).transform.position, () => { canSucceed = true; });
            }
        }

        protected void UpdateRotation(Transform target)
        {
            Quaternion intendedRotation = Quaternion.LookRotation(-character.transform.position + (target).transform.position);
            intendedRotation = new Quaternion(0, intendedRotation.y, 0, intendedRotation.w);
            // Smoothing factor of six times the frame time, capped at 1, which is 0.1 at 60 fps.
            var dt = Mathf.Min(6 * Time.deltaTime, 1);
            character.transform.rotation = Quaternion.Lerp(character.transform.rotation, intendedRotation, dt);
        }

        protected override void OnStop()
        {
            if (character)
            {
                character.controls.returnToPosition = true;
            }
        }

        protected override void OnFail()
        {
           if(character)
                character.controls.EnableNavMeshObstacle();
        }

        protected override void OnSucceed()
        {
            if (character)
            {
                character.controls.returnToPosition = true;
                // Records where the walk ended so the controls can return the character there.
                character.controls.returnPosition = character.transform.position;
            }
        }
    }
}
