/*
 * Shows the narration panel and blocks player input, then succeeds immediately. Stopping hides it
 * and restores input.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class ShowNarration : Action
    {
        public override string Name => "ShowNarration";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.narration.gameObject.SetActive(true);
            Controls.Input.isEnabled = false;
            Succeed();
        }
        protected override void OnStop()
        {
            UIManager.narration.gameObject.SetActive(false);
            Controls.Input.isEnabled = true;
        }
    }
}
