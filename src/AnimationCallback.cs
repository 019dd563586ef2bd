using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Renlavex.Entities.Character;

namespace Renlavex.Controls
{
    /// <summary>
    /// The behaviour on the states of the characters' animator: tells the character's animation
    /// (<see cref="CharacterAnimation.OnAnimationFinished"/>, by the state's short name hash) when the state starts
    /// (OnStart) and when it is over (OnFinished, then OnNoTransitionOrFullyFinished). The second part of a
    /// two-part animation (a state named after the first with "2", as Open2 after Open) tells the first part's
    /// callback OnTwoPartAnimationFinished when it is over.
    /// </summary>
    public class AnimationCallback : StateMachineBehaviour
    {
        // the first part's hash for the hash of each second part
        private static readonly Dictionary<int, int> firstParts = Enum.GetNames(typeof(Animations))
            .Where(z => Enum.IsDefined(typeof(Animations), z + "2"))
            .ToDictionary(z => Animator.StringToHash(z + "2"), z => Animator.StringToHash(z));

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Call(animator, stateInfo.shortNameHash, CharacterAnimation.AnimationExitEvent.OnStart);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Call(animator, stateInfo.shortNameHash, CharacterAnimation.AnimationExitEvent.OnFinished);
            Call(animator, stateInfo.shortNameHash, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished);

            if (firstParts.TryGetValue(stateInfo.shortNameHash, out int firstPart))
            {
                Call(animator, firstPart, CharacterAnimation.AnimationExitEvent.OnTwoPartAnimationFinished);
            }
        }

        // calls the character's callback for the state, if it has one
        private static void Call(Animator animator, int hash, CharacterAnimation.AnimationExitEvent exitEvent)
        {
            CharacterAnimation animation = animator.GetComponentInParent<CharacterAnimation>();

            if (animation && animation.OnAnimationFinished.TryGetValue(hash, out Action<CharacterAnimation.AnimationExitEvent> callback))
            {
                callback?.Invoke(exitEvent);
            }
        }
    }
}
