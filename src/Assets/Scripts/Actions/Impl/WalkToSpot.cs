/*
 * Walks a character to a world coordinate given as three invariant-culture numbers, re-issuing
 * MoveTo every update until the character is within 0.5 units in 3D. OnStart treats a locked
 * character as already done and fails on unparsable coordinates. Otherwise it turns off
 * returnToPosition and starts the move, and keyboard input during the walk fails the action. Every
 * way of ending sets returnToPosition again, and success also records the reached point as the new
 * return position.
 */
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using System.Globalization;
using UnityEngine;

namespace Renlavex.Actions
{
    [Serializable()]
    public class WalkToSpot : Action
    {
        private const float DISTANCETHRESHOLD = 0.5f;

        GameObject character;
        Vector3 target;
        CharacterControls controls;

        public override string Name => "WalkToSpot";

        public override int ArgumentCount => 4;

        [Arguments(typeof(Character))]
        public WalkToSpot(params string[] arguments): base(arguments)
        {
        }

        /// <summary>
        /// Distance includes height, so a target whose y differs from the character's by 0.5 or
        /// more is never reached, however close it is horizontally.
        /// </summary>
        private bool reachCondition => Vector3.Distance(character.transform.position, target) < DISTANCETHRESHOLD;

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]);

            // A locked character makes this action succeed without moving, rather than fail.
            if (Locks.IsLocked(character.name, root))
            {
                Succeed();
                return;
            }

            float x = 0, y = 0, z = 0;
            // Arguments 1 to 3 are x, y and z. With NumberStyles.Float and the invariant culture,
            // 1.5 parses while 1,5 fails the action.
            if (!float.TryParse(Arguments[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) || !float.TryParse(Arguments[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y) || !float.TryParse(Arguments[3], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
            {
                Fail();
                return;
            }
            target = new Vector3(x, y, z);
            character.Character().controls.onKeyboardInterrupted = StopMoving;
            character.Character().animation.StopPlayingAnimation();

            controls = character.Character().controls;

            if (character)
            {
                if (reachCondition)
                {
                    Succeed();
                    return;
                }
                // Cleared while walking so the controls do not pull the character back. OnStop,
                // OnFail and OnSucceed set it again.
                controls.returnToPosition = false;
                Messenger.Listen += OnStoppedWalking;
                controls.MoveTo(target);
            }
            else
            {
                Fail();
            }
        }

        private void OnStoppedWalking(string format, bool send, bool log = false)
        {
        }

        private void StopMoving()
        {
            if (Status == Status.Running)
            {
                Fail();
            }
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                // Fails if the character object has been destroyed since the action started.
                if (!character)
                {
                    Fail();
                    return;
                }

                if (reachCondition)
                {
                    Succeed();
                    return;
                }
                // MoveTo is re-sent on each update until the spot is reached.
                controls.MoveTo(target);
            }
        }

        protected void UpdateRotation(Vector3 target)
        {
            Quaternion intendedRotation = Quaternion.LookRotation(-character.transform.position + target);
            intendedRotation = new Quaternion(0, intendedRotation.y, 0, intendedRotation.w);
            // Turns toward the point by yaw only, closing Time.deltaTime / 10 of the gap per call,
            // about 0.0017 at 60 fps.
            character.transform.rotation = Quaternion.Lerp(character.transform.rotation, intendedRotation, Time.deltaTime / 10);
        }

        protected override void OnStop()
        {
            if (controls)
            {
                controls.returnToPosition = true;
            }
        }

        protected override void OnFail()
        {
            if (controls)
            {
                controls.returnToPosition = true;
            }
        }

        protected override void OnSucceed()
        {
            if (controls)
            {
                controls.returnToPosition = true;
                // Stores the reached point so the controls return the character there rather than
                // to its earlier spot.
                controls.returnPosition = character.transform.position;
            }
        }
    }
}
