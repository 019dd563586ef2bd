/*
 * Empties the dialogue box when the UI has one, then succeeds at once, so this action never waits
 * or fails.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    public class ClearDialog : Action 
    {
        public override string Name => "ClearDialog";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.dialog?.Clear();
            Succeed();
        }
    }
}
