// Stand-in for UnityEngine's coroutines and yield instructions (Unity can't be had here): resumed by the Host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The base of what a coroutine can yield.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Resumes the coroutine once this many seconds of game time (scaled by Time.timeScale) have passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Resumes the coroutine once this many unscaled seconds have passed.
    /// </summary>
    public class WaitForSecondsRealtime : YieldInstruction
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
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine: a stack of routines (a yielded IEnumerator runs nested) and what it waits for.
    /// Yielding a Coroutine waits until that one ends; null or anything else waits for the next frame.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        private enum Wait { Frame, Seconds, Realtime, EndOfFrame, Routine }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;

        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private Wait wait;
        private double until;
        private Coroutine other;
        private int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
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
                case Wait.Seconds:
                    return Time.frameCount > frame && Time.timeValue >= until - Time.tolerance;
                case Wait.Realtime:
                    return Time.frameCount > frame && Time.unscaledTimeValue >= until - Time.tolerance;
                case Wait.Routine:
                    return other.done;
                default:
                    return Time.frameCount > frame;
            }
        }

        /// <summary>
        /// Runs the routine up to its next yield; an exception ends the coroutine and is logged.
        /// </summary>
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                WaitFor(top.Current);
                return;
            }
        }

        private void WaitFor(object instruction)
        {
            frame = Time.frameCount;
            wait = Wait.Frame;
            if (instruction is WaitForSeconds seconds)
            {
                wait = Wait.Seconds;
                until = Time.timeValue + seconds.seconds;
            }
            else if (instruction is WaitForSecondsRealtime realtime)
            {
                wait = Wait.Realtime;
                until = Time.unscaledTimeValue + realtime.seconds;
            }
            else if (instruction is WaitForEndOfFrame)
            {
                wait = Wait.EndOfFrame;
            }
            else if (instruction is Coroutine coroutine)
            {
                wait = Wait.Routine;
                other = coroutine;
            }
        }
    }
}
