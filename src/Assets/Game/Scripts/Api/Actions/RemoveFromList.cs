/*
 * Removes the entry named by the single argument from the on-screen list, then succeeds.
 */
using System;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    public class RemoveFromList : Action
    {
        public override string Name => "RemoveFromList";
        public override int ArgumentCount => 1;

        private string objName;

        public RemoveFromList(params string[] arguments) : base(arguments)
        {
            // Needs at least one argument, because an empty array throws when indexed here.
            objName = arguments[0];
        }

        protected override void OnStart()
        {
            UIManager.list.GetComponent<ListScript>().Remove(objName);
            Succeed();
        }
    }
}
