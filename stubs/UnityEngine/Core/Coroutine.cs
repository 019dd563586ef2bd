// Stand-in for UnityEngine's coroutines and yield instructions (Unity can't be had here): resumed by the Host's frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Resumes the coroutine once this many unscaled seconds have passed.
    /// </summary>
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    /// <summary>
    /// Resumes the coroutine at the end of this frame.
    /// </summary>
    public sealed class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// A running coroutine and what it waits for; null or anything else waits for the next frame.
    /// </summary>
    public sealed class Coroutine
    {
        private enum Wait { Frame, Realtime, EndOfFrame }

        internal readonly MonoBehaviour owner;
        internal bool done;

        private readonly IEnumerator routine;
        private Wait wait;
        private double until;
        private int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Whether it may resume now: in the frame's coroutine pass, or at the end of the frame.
        /// </summary>
        internal bool Ready(bool endOfFrame)
        {
            if (done || endOfFrame != (wait == Wait.EndOfFrame))
            {
                return false;
            }
            switch (wait)
            {
                case Wait.EndOfFrame:
                    return true;
                case Wait.Realtime:
                    return Time.frameCount > frame && Time.unscaledTimeValue >= until - Time.tolerance;
                default:
                    return Time.frameCount > frame;
            }
        }

        /// <summary>
        /// Runs the routine up to its next yield; an exception ends the coroutine and is logged.
        /// </summary>
        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
                return;
            }
            if (!more)
            {
                done = true;
                return;
            }
            WaitFor(routine.Current);
        }

        private void WaitFor(object instruction)
        {
            frame = Time.frameCount;
            wait = Wait.Frame;
            if (instruction is WaitForSecondsRealtime realtime)
            {
                wait = Wait.Realtime;
                until = Time.unscaledTimeValue + realtime.seconds;
            }
            else if (instruction is WaitForEndOfFrame)
            {
                wait = Wait.EndOfFrame;
            }
        }
    }
}
