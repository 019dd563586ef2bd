/*
 * Shows the dialogue box and disables player input, then succeeds immediately. OnStop hides the
 * box and re-enables input. This action assumes the box exists in both calls.
 */
using Renlavex.UI;
using UnityEngine;
using Input = Renlavex.Controls.Input;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class ShowDialog : Action
    {
        public override string Name => "ShowDialog";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            DialogueScript dialog = UIManager.dialog;
            Input.isEnabled = false;
            dialog.Show(true);
            Succeed();
        }
        protected override void OnStop()
        {
            DialogueScript dialog = UIManager.dialog;
            Input.isEnabled = true;
            dialog.Show(false);
        }
    }
}
