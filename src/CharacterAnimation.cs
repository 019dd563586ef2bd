/*
 * Drives the Animator on a Character's child model. Each frame it writes the agent's velocity,
 * turned into the character's local space, into VelocityX and VelocityZ, unless Run has taken over
 * VelocityZ. Play sets the bool or trigger parameter named after an Animations value. It also
 * stores a completion callback in OnAnimationFinished under the hash of that name, for other code
 * to invoke.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections.Generic;
using Renlavex.Actions;
using System;
using Renlavex.Api;
using static Renlavex.Entities.Character;
using Renlavex.Controls;

namespace Renlavex.Controls
{
    [RequireComponent(typeof(Character))] public class CharacterAnimation : MonoBehaviour
    {

        private Character _character;
        /// <summary>
        /// Looked up on first use and cached; the component is guaranteed by RequireComponent.
        /// </summary>
        private Character character { get { if (_character == null) _character = GetComponent<Character>(); return _character; } }

        private Animator _animator;
        private Animator animator { get { if (_animator == null) _animator = GetComponentInChildren<Animator>(); return _animator; } }

        bool running = false;

        private void Update()
        {
            if (!running)
            {
                // Skipped while running, so the value written by Run is not overwritten.
                animator.SetFloat("VelocityX", GetVelocity().x);
                animator.SetFloat("VelocityZ", GetVelocity().z);
            }
        }

        public void Run(float value = 1)
        {
            // A value of 0 or below ends running, and Update goes back to writing velocity.
            running = value > 0;
            animator.SetFloat("VelocityZ", value);
        }

        private Vector3 GetVelocity()
        {
            Vector3 globalVelocity = character.controls.GetVelocity();
            // In local space Z is forward and X is sideways, so walking straight ahead gives a
            // positive VelocityZ whatever the world heading.
            return transform.InverseTransformDirection(globalVelocity);
        }

        public enum AnimationExitEvent
        {
            OnStart,
            OnNoTransitionOrFullyFinished,
            OnFinished,
            OnTwoPartAnimationFinished
        }
        /// <summary>
        /// Keyed by Animator.StringToHash of the animation name; this class only stores the
        /// callbacks.
        /// </summary>
        public Dictionary<int, Action<AnimationExitEvent>> OnAnimationFinished = new Dictionary<int, Action<AnimationExitEvent>>();
        public void Play(Animations animation, Action<AnimationExitEvent> OnDonePlaying = null, bool resetTriggers = true)
        {
            switch (animation)
            {
                case Animations.Run:
                case Animations.Walk:
                case Animations.Standing:
                    // These three are bool parameters and stay true until StopPlayingAnimation or
                    // SetStanding clears them.
                    animator.SetBool(animation.ToString(), true);
                    break;
                default:
                    // Clears pending triggers so an older queued trigger cannot fire after this
                    // one.
                    if (resetTriggers) { Reset(); }
                    animator.SetTrigger(animation.ToString());
                    break;
            }
            int hash = Animator.StringToHash(animation.ToString());
            if (!OnAnimationFinished.ContainsKey(hash))
            {
                // A later Play of the same animation replaces the earlier callback, even with
                // null.
                OnAnimationFinished.Add(hash, OnDonePlaying);
            }
            else OnAnimationFinished[hash] = OnDonePlaying;

        }


        private void Reset()
        {
            string[] values = Enum.GetNames(typeof(Animations));
            foreach (string p in values)
            {
                // Standing is a bool and None has no parameter; every other name, Run and Walk
                // included, is reset as a trigger.
                if (p != Animations.Standing.ToString() && p != Animations.None.ToString())
                {
                    animator.ResetTrigger(p);
                }
            }
        }

        public void StopPlayingAnimation()
        {
            // Standing is left unchanged here.
            animator.SetTrigger(Animations.Idle.ToString());
            animator.SetBool(Animations.Run.ToString(), false);
            animator.SetBool(Animations.Walk.ToString(), false);
        }

        internal bool IsStanding()
        {
            return animator.GetBool("Standing");
        }
        internal void SetStanding(bool value)
        {
            animator.SetBool("Standing", value);
        }
    }
}
