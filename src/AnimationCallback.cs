using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Renlavex.Entities.Character;

namespace Renlavex.Controls
{
    /// <summary>
    /// The behaviour on the states of the characters' animator: tells the character's animation
    /// (<see cref="CharacterAnimation.OnAnimationFinished"/>, by the state's short name hash) when a state starts
    /// (OnStart), when it is left (OnFinished), and when it has played through (OnNoTransitionOrFullyFinished): at its
    /// exit once its clip is over, or when it starts again after it was left early; a state that another state cuts
    /// short does not play through. The second part of a two-part animation (a state named after the first with "2",
    /// as Open2 after Open) tells the first part's callback OnTwoPartAnimationFinished when it has played through.
    /// A callback hears the end of its animation once: it is forgotten then, until the animation is played again.
    /// </summary>
    public class AnimationCallback : StateMachineBehaviour
    {
        // the first part's hash for the hash of each second part
        private static readonly Dictionary<int, int> firstParts = Enum.GetNames(typeof(Animations))
            .Where(z => Enum.IsDefined(typeof(Animations), z + "2"))
            .ToDictionary(z => Animator.StringToHash(z + "2"), z => Animator.StringToHash(z));

        // the state that was left before its clip was over (0 for none)
        private int interrupted;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            CharacterAnimation animation = animator.GetComponentInParent<CharacterAnimation>();

            if (interrupted == stateInfo.shortNameHash)
            {
                Finish(animation, stateInfo.shortNameHash);
            }
            interrupted = 0;

            Call(animation, stateInfo.shortNameHash, CharacterAnimation.AnimationExitEvent.OnStart);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            CharacterAnimation animation = animator.GetComponentInParent<CharacterAnimation>();

            Call(animation, stateInfo.shortNameHash, CharacterAnimation.AnimationExitEvent.OnFinished);

            if (stateInfo.normalizedTime >= 1)
            {
                Finish(animation, stateInfo.shortNameHash);
            }
            else
            {
                interrupted = stateInfo.shortNameHash;
            }
        }

        // the state has played through: tells its callback (and the first part's, for a second part), then forgets them
        private static void Finish(CharacterAnimation animation, int hash)
        {
            if (Call(animation, hash, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished) && !firstParts.ContainsValue(hash))
            {
                animation.OnAnimationFinished.Remove(hash);
            }

            if (firstParts.TryGetValue(hash, out int firstPart) && Call(animation, firstPart, CharacterAnimation.AnimationExitEvent.OnTwoPartAnimationFinished))
            {
                animation.OnAnimationFinished.Remove(firstPart);
            }
        }

        // calls the character's callback for the state, if it has one; true when that callback is still the state's afterwards
        private static bool Call(CharacterAnimation animation, int hash, CharacterAnimation.AnimationExitEvent exitEvent)
        {
            if (!animation.OnAnimationFinished.TryGetValue(hash, out Action<CharacterAnimation.AnimationExitEvent> callback))
            {
                return false;
            }

            callback?.Invoke(exitEvent);
            return animation.OnAnimationFinished.TryGetValue(hash, out Action<CharacterAnimation.AnimationExitEvent> current) && current == callback;
        }
    }
}
