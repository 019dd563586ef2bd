/*
 * Flips the global time scale between paused and normal: 0 becomes 1, and any other value, even
 * 0.5, becomes 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class TogglePause : Action
    {
        public override string Name => "TogglePause";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            Time.timeScale = (Time.timeScale == 0) ? 1 : 0;
            Succeed();
        }
    }
}
