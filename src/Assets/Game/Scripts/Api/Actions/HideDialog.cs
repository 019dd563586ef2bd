/*
 * Hides the dialogue box and hands input back to the player, then succeeds immediately. OnStop
 * reverses this by disabling input and showing the box again.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class HideDialog : Action
    {
        public override string Name => "HideDialog";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            DialogueScript dialog = UIManager.dialog;
            Controls.Input.isEnabled = true;
            dialog.Show(false);
            Succeed();
        }
        protected override void OnStop()
        {
            DialogueScript dialog = UIManager.dialog;
            // OnStart needs a dialogue box, while stopping without one does nothing.
            if (dialog)
            {
                Controls.Input.isEnabled = false;
                dialog.Show(true);
            }
        }
    }
}
