/*
 * Shows the credits panel and blocks player input, then succeeds at once. Stopping hides the
 * credits and restores input, which reverses HideCredits.
 */
using UnityEngine;
using Renlavex.Entities;
using Input = Renlavex.Controls.Input;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class ShowCredits : Action
    {
        public override string Name => "ShowCredits";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.credits.gameObject.SetActive(true);
            Input.isEnabled = false;
            Succeed();
        }

        protected override void OnStop()
        {
            UIManager.credits.gameObject.SetActive(false);
            Input.isEnabled = true;
        }
    }
}
