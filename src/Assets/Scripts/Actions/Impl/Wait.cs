/*
 * Succeeds once a given number of seconds of game time has passed since the action started,
 * measured with Time.time so it follows time scaling. The string constructor parses the duration
 * with the invariant culture, so 1.5 always means one and a half seconds.
 */
using System.Globalization;
using UnityEngine;

namespace Renlavex.Actions
{
    public class Wait : Action
    {
        private float duration;
        private float endTime;

        public override string Name => "Wait";

        public override int ArgumentCount => 0;

        public Wait(float seconds) : base(seconds.ToString(CultureInfo.InvariantCulture))
        {
            duration = seconds;
        }

        public Wait(params string[] arguments) : this(float.Parse(arguments[0], CultureInfo.InvariantCulture)) { }

        protected override void OnStart()
        {
            base.OnStart();
            var startTime = Time.time;
            endTime = startTime + duration;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Checked once per update, so the action ends on the first update at or after endTime.
            if (Time.time >= endTime)
            {
                if(Status == Status.Running)
                    Succeed();
            }
        }

    }
}
