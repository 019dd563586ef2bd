/*
 * Defines AnimEvent, which routes an animation event to a one-shot callback, and Character, an
 * entity that ties together animation, movement controls, hand bones and the position it occupies.
 * Movement requests go through TryMove and TryMoveTo: a character that isn't standing first plays
 * Getup through StandUp and moves only once that animation has fully finished. Held items are
 * reparented to a hand's "palm" child. Start fetches the animation and controls components and the
 * hand transforms, so those fields are empty before it runs.
 */
using System.Linq;
using System;

using Renlavex.Controls;
using Renlavex.Extensions;

using UnityEngine;
using UnityEngine.Animations;

using Cinemachine;

namespace Renlavex.Entities
{
    public class AnimEvent : MonoBehaviour
    {
        public delegate void AEvent();
        Action onEvent = null;
        public void NewEvent()
        {
            // Fires at most once per AddEvent, because the callback is cleared after use.
            if (onEvent != null)
            {
                onEvent();
                onEvent = null;
            }
        }

        /// <summary>
        /// Points the event at NewEvent on this component. Only the latest callback is kept, and
        /// the clip gets the event only if none of its events has the same stringParameter, so
        /// repeated calls don't stack copies.
        /// </summary>
        public void AddEvent(AnimationEvent evt, string clipName, Action result)
        {
            evt.functionName = "NewEvent";
            onEvent = result;

            var animator = GetComponent<Animator>();
            var clip = animator.GetAnimationClip(clipName);
            if (!clip.events.Any(z => z.stringParameter.Equals(evt.stringParameter)))
                clip.AddEvent(evt);
        }
    }

    [RequireComponent(typeof(Interactable))]
    [RequireComponent(typeof(CharacterAnimation))]
    [RequireComponent(typeof(CharacterControls))]
    [RequireComponent(typeof(Position))]
    [RequireComponent(typeof(cakeslice.Outline))]
    public class Character : Entity, IPlaceable<Character>
    {

        [Serializable] public enum Animations
        {
            None, Die, Take, Pocket, Unpocket, Draw, Sheathe,
            Drink, Attack, Hit, Open, Open2, Sit, Run, Put, Kneel,
            Pickup, MDance, FDance, Give, Walk, Cast, Idle, Dodge,
            CastSelf, PutDown, Getup, OpenChest, CloseChest, Standing, Lying
        }

        #region Transforms

        const string LEFTHAND = "hand_l";
        const string RIGHTHAND = "hand_r";
        internal Transform leftHand;
        internal Transform rightHand;
        Transform eyes;
        #endregion

        public override Transform LookPosition
        {
            get
            {
                // Cached after the first lookup; when there is no Eyes child, the entity's base
                // look position is used instead.
                if (eyes == null)
                    eyes = transform.Find("Eyes", true);
                if (eyes == null)
                    eyes = base.LookPosition;
                return eyes;
            }
        }

        public CharacterAnimation animation;
        public CharacterControls controls;

        CharacterIK _IK;
        public CharacterIK IK {
            get {
                if (_IK == null)
                    _IK = GetComponentInChildren<CharacterIK>();
                return _IK;
            }
        }

        public bool Standing
        {
            get
            {
                return animation.IsStanding();
            }
            set
            {
                animation.SetStanding(value);
            }
        }

        Transform _feet;
        internal Transform feet {
            get {
                if (_feet == null) {
                    var t = new GameObject("Feet");
                    t.transform.SetParent(transform);
                    _feet = t.transform;
                }
                return _feet;
           }
        }

        /// <summary>
        /// When already standing, after runs once Move has been called; otherwise it runs before
        /// Move, after the getup animation ends.
        /// </summary>
        internal void TryMove(float x, float y, Action after = null) {

            if (Standing) {
                controls.Move(x, y);
                after?.Invoke();
            }
            else
                StandUp(() => {
                    after?.Invoke();
                    controls.Move(x, y);
                });
        }

        internal void TryMoveTo(Vector3 point, Action after = null) {
            if (Standing) {
                controls.MoveTo(point);
                after?.Invoke();
            }
            else {
                StandUp(() => {
                    after?.Invoke();
                    controls.MoveTo(point);
                });
            }
        }

        /// <summary>
        /// Applies the animator's root-motion deltas to the character directly.
        /// </summary>
        internal void OnAnimationMove(Animator animator) {
            transform.position += animator.deltaPosition;
            transform.rotation *= animator.deltaRotation;
        }

        #region IPlaceable
        public OccupiedPosition<Character> GetOccupiedPosition() => occupiedPosition;

        public OccupiedPosition<Character> occupiedPosition;
        #endregion

        public void StandUp(Action onFinish = null) 
        {
            void E(CharacterAnimation.AnimationExitEvent ExitEvent) {
                // Other exit events are ignored, so standing, freeing the occupied position and
                // onFinish all wait for the animation to finish completely.
                if (ExitEvent == CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished) {
                    Standing = true;
                    occupiedPosition = null;
                    onFinish?.Invoke();
                }
            }
            Animate(Animations.Getup, E);
        }

        public CinemachineStateDrivenCamera CameraRig;

        public void OnValidate() {
            // Fills in the camera rig at edit time whenever the component is validated.
            CameraRig = GetComponentInChildren<CinemachineStateDrivenCamera>();
        }

        void Start() {
            animation = GetComponent<CharacterAnimation>();
            controls = GetComponent<CharacterControls>();

            // Hand bones are found by name under this object unless they were assigned beforehand.
            if(!leftHand)
                leftHand = gameObject.FindRecursive(LEFTHAND).transform;

            if (!rightHand)
                rightHand = gameObject.FindRecursive(RIGHTHAND).transform;
            
        }

        public CharacterProfile profile = new CharacterProfile();

        public void Animate(Animations clip, Action<CharacterAnimation.AnimationExitEvent> OnDonePlaying = null, bool reset = true)
        {
            animation.Play(clip, OnDonePlaying, reset);
        }

        internal void HoldLeft(GameObject item)
        {
            Hold(item, leftHand);
        }

        internal void HoldRight(GameObject item)
        {
            Hold(item, rightHand);
        }

        void Hold(GameObject target, Transform hand)
        {
            // Any Item already under the hand is banished first, so each hand holds one item.
            var g = hand.GetComponentInChildren<Item>();
            if (g)
                g.gameObject.Banish();

            // Resetting the local transform puts the item at the palm's origin, and the item then
            // adjusts its own hand offset.
            target.transform.SetParent(hand.Find("palm"));
            target.transform.localScale = Vector3.one;
            target.transform.localPosition = Vector3.zero;
            target.transform.localEulerAngles = Vector3.zero;
            target.Item().AdjustHandOffset();
        }
        
        /// <summary>
        /// Searches the left hand only, by child name, and turns the found transform into a bool.
        /// </summary>
        public bool IsHolding(string item)
        {
            return leftHand.Find(item, true);
        }

        /// <summary>
        /// Checks the left hand only.
        /// </summary>
        internal bool IsHoldingItem() {
            return leftHand.GetComponentInChildren<Item>();
        }
    }

    [Serializable]
    public class CharacterProfile
    {
        public int age;
        public string skinColor;
    }
}
