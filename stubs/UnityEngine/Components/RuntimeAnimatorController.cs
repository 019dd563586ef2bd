// Stand-in for UnityEngine's RuntimeAnimatorController (Unity can't be had here): the clips and the StateMachineBehaviours of every state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];

        internal List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        /// <summary>Adds a behaviour to the state machine, for every state; each Animator uses its own copy.</summary>
        public T AddStateMachineBehaviour<T>() where T : StateMachineBehaviour
        {
            T behaviour = System.Activator.CreateInstance<T>();
            behaviours.Add(behaviour);
            return behaviour;
        }
    }
}
