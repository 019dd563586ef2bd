/*
 * Appends its single argument as a new line in the dialogue box and succeeds at once.
 */
using Renlavex.Entities;
using Renlavex.UI;
using UnityEngine;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetDialog : Action
    {
        public override string Name => "SetDialog";
        public override int ArgumentCount => 1;

        private string msg;

        public SetDialog(params string[] arguments) : base(arguments)
        {
            // A null argument becomes an empty string before it is added.
            msg = arguments[0] ?? string.Empty;
        }

        protected override void OnStart()
        {
            UIManager.dialog.AddLine(msg);
            Succeed();
        }
    }
}
