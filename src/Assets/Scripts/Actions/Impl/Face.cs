/*
 * Turns a standing character in place toward a target transform over several frames and plays a
 * one-shot turn animation while the turn is still large. On success it stops the character's
 * animation. OnStart resolves both arguments through Place.Find and succeeds at once for a
 * character that is not standing. OnUpdate then rotates the character each frame until its yaw
 * stops changing or a frame budget runs out.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class Face : Action
    {
        Character character;

        private Transform target;

        /// <summary>
        /// Ensures that at most one TurnLeft or TurnRight animation is started per action.
        /// </summary>
        private bool animateOnce = false;

        /// <summary>
        /// Counts OnUpdate frames while running. Reaching maxUpdates (50) ends the action with
        /// success even if the character has not fully turned.
        /// </summary>
        private int stopCounter = 0;
        int maxUpdates = 50;

        public override string Name => "Face";

        public override int ArgumentCount => 2;

        [Arguments(typeof(Character),typeof(IPosition))]
        public Face(params string[] args) : base(args) { }

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]).Character();
            target = Place.Find(Arguments[1]).transform;
            if (!character.Standing) Succeed();
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                if (character && character.Standing)
                {
                    stopCounter++;

                    if (stopCounter >= maxUpdates)
                    {
                        Succeed();
                        return;
                    }

                    var intendedRotation = Quaternion.LookRotation(target.position - character.transform.position);

                    var prevRot = character.transform.eulerAngles.y;

                    // The lerp factor is six times the frame time, capped at 1. At 60 fps this is
                    // 0.1, so each frame closes about a tenth of the remaining angle.
                    var dt = Mathf.Min(6 * Time.deltaTime, 1);

                    // Interpolates the rotation of the character
                    character.transform.rotation = Quaternion.Lerp(character.transform.rotation, intendedRotation, dt);

                    // Zeroing x and z strips pitch and roll, so the character only turns about the
                    // vertical axis.
                    character.transform.rotation = new Quaternion(0, character.transform.rotation.y, 0, character.transform.rotation.w);

                    // When the yaw no longer changes between frames, the rotation has settled and
                    // the action succeeds.
                    if (character.transform.eulerAngles.y == prevRot)
                    {
                        Succeed();
                        return;
                    }

                    // No turn animation starts in the first two frames, and one only starts when
                    // more than 5 degrees remain. The sign of DeltaAngle from the previous yaw
                    // picks the animation: negative plays TurnLeft, positive plays TurnRight.
                    if (stopCounter > 2)
                    {
                        if (Mathf.Abs(Mathf.DeltaAngle(character.transform.eulerAngles.y, intendedRotation.eulerAngles.y)) > 5)
                        {
                            if (Mathf.DeltaAngle(prevRot, character.transform.eulerAngles.y) < 0)
                            {
                                if (!animateOnce)
                                {
                                    animateOnce = true;
                                    character.GetComponent<Animator>().Play("TurnLeft");
                                }
                            }
                            else if (Mathf.DeltaAngle(prevRot, character.transform.eulerAngles.y) > 0)
                            {
                                if (!animateOnce)
                                {
                                    animateOnce = true;
                                    character.GetComponent<Animator>().Play("TurnRight");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops whatever turn animation was started, whether the action ended by settling or by
        /// reaching the frame limit.
        /// </summary>
        protected override void OnSucceed()
        {
            if (character)
            {
                character.animation.StopPlayingAnimation();
            }
        }
    }
}
