/*
 * Clears the on-screen list when one exists and succeeds in the same start call either way, so a
 * missing list is not treated as an error.
 */
using Renlavex.UI;
using UnityEngine;

namespace   Renlavex.Actions
{

    public class ClearList : Action
    {
        public override string Name => "ClearList";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            ListScript list = UIManager.list;
            if (list)
                list.GetComponent<ListScript>().Clear();
            Succeed();
        }
    }
}
