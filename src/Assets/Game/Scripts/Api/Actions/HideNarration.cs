/*
 * Hides the narration panel, gives input back to the player and succeeds at once. OnStop restores
 * the panel and disables input again, mirroring ShowNarration.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class HideNarration : Action
    {
        public override string Name => "HideNarration";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.narration.gameObject.SetActive(false);
            Controls.Input.isEnabled = true;
            Succeed();
        }
        protected override void OnStop()
        {
            UIManager.narration.gameObject.SetActive(true);
            Controls.Input.isEnabled = false;
        }
    }
}
