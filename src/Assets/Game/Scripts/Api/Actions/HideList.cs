/*
 * Re-enables input, hides the on-screen list and succeeds at once. Unlike ClearList, this action
 * needs UIManager.list to exist.
 */
using Renlavex.UI;
using UnityEngine;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class HideList : Action
    {
        public override string Name => "HideList";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            ListScript list = UIManager.list;
            Controls.Input.isEnabled = true;
            list.GetComponent<ListScript>().Hide();
            Succeed();
        }
    }
}
