/*
 * Hides the credits panel, re-enables player input and succeeds at once. If the action is stopped,
 * OnStop undoes both steps by showing the credits again and disabling input.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class HideCredits : Action
    {
        public override string Name => "HideCredits";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.credits.gameObject.SetActive(false);
            Controls.Input.isEnabled = true;
            Succeed();
        }

        protected override void OnStop()
        {
            UIManager.credits.gameObject.SetActive(true);
            Controls.Input.isEnabled = false;
        }
    }
}
