// Stand-in for UnityEngine's AnimationClip and AnimationEvent (Unity can't be had here): a named length with events, no curves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        private List<AnimationEvent> eventList = new List<AnimationEvent>();

        /// <summary>Seconds; settable here, as the stand-in has no curves to measure.</summary>
        public float length = 1f;

        public AnimationEvent[] events
        {
            get { return eventList.ToArray(); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            eventList.Add(evt);
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName = "";
        public string stringParameter = "";
    }
}
