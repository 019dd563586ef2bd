// Stand-in for UnityEngine's Animator (Unity can't be had here): parameters, and states entered by a trigger or Play that last their clip's length.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A trigger (or Play) enters the state of that name at the next engine update: the controller's
    /// StateMachineBehaviours get OnStateEnter, the clip's AnimationEvents are sent at their time, and
    /// OnStateExit comes once the clip's length has passed (1 second when the controller has no clip of
    /// that name); then the animator is in no state. Bools are only kept; nothing reads floats back.
    /// </summary>
    public class Animator : Behaviour
    {
        private const float defaultLength = 1f;

        public RuntimeAnimatorController runtimeAnimatorController;

        [NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] private Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] private List<string> triggers = new List<string>();
        [NonSerialized] private string playRequest;

        [NonSerialized] private string state;
        [NonSerialized] private AnimationClip stateClip;
        [NonSerialized] private float stateLength;
        [NonSerialized] private float stateTime;
        [NonSerialized] private List<AnimationEvent> sentEvents = new List<AnimationEvent>();

        [NonSerialized] private RuntimeAnimatorController behavioursOf;
        [NonSerialized] private StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];

        public Vector3 deltaPosition { get { return Vector3.zero; } }
        public Quaternion deltaRotation { get { return Quaternion.identity; } }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void SetFloat(string name, float value) { floats[name] = value; }

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name))
            {
                triggers.Add(name);
            }
        }

        public void ResetTrigger(string name) { triggers.Remove(name); }

        public void Play(string stateName) { playRequest = stateName; }

        /// <summary>CRC-32 of the name, as Unity's hashes of state and parameter names.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return (int)~crc;
        }

        /// <summary>Advances the running state (events, exit at its length), then enters a requested one: Play first, else the earliest trigger set.</summary>
        internal override void EngineUpdate()
        {
            if (state != null)
            {
                stateTime += Time.deltaTime;
                SendEvents();
                if (state != null && stateTime >= stateLength)
                {
                    Exit();
                }
            }

            string next = playRequest;
            playRequest = null;
            if (next == null && triggers.Count > 0)
            {
                next = triggers[0];
                triggers.RemoveAt(0);
            }
            if (next != null)
            {
                if (state != null)
                {
                    Exit();
                }
                Enter(next);
            }
        }

        private void Enter(string name)
        {
            state = name;
            stateClip = runtimeAnimatorController == null ? null : runtimeAnimatorController.animationClips.FirstOrDefault(clip => clip != null && clip.name == name);
            stateLength = stateClip != null ? stateClip.length : defaultLength;
            stateTime = 0f;
            sentEvents.Clear();
            AnimatorStateInfo info = StateInfo();
            foreach (StateMachineBehaviour behaviour in Behaviours())
            {
                Host.Call(() => behaviour.OnStateEnter(this, info, 0));
            }
            SendEvents();
        }

        private void Exit()
        {
            AnimatorStateInfo info = StateInfo();
            state = null;
            stateClip = null;
            foreach (StateMachineBehaviour behaviour in Behaviours())
            {
                Host.Call(() => behaviour.OnStateExit(this, info, 0));
            }
        }

        private AnimatorStateInfo StateInfo()
        {
            return new AnimatorStateInfo(state, stateLength > 0f ? stateTime / stateLength : 1f);
        }

        /// <summary>The controller's behaviours, copied once for this animator.</summary>
        private StateMachineBehaviour[] Behaviours()
        {
            if (behavioursOf != runtimeAnimatorController)
            {
                behavioursOf = runtimeAnimatorController;
                behaviours = runtimeAnimatorController == null ? new StateMachineBehaviour[0] : runtimeAnimatorController.behaviours.Select(b => Instantiate(b)).ToArray();
            }
            return behaviours;
        }

        /// <summary>Sends each event of the playing clip whose time has come, once (the receivers here take no parameter).</summary>
        private void SendEvents()
        {
            if (stateClip == null)
            {
                return;
            }
            foreach (AnimationEvent evt in stateClip.events.OrderBy(e => e.time))
            {
                if (evt.time <= stateTime && !sentEvents.Contains(evt))
                {
                    sentEvents.Add(evt);
                    gameObject.SendMessage(evt.functionName, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>The state that an Animator entered, as its StateMachineBehaviours see it.</summary>
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            shortNameHash = Animator.StringToHash(name);
            this.normalizedTime = normalizedTime;
        }

        public int shortNameHash { get; }
        public float normalizedTime { get; }
    }
}
