/*
 * Calls Disable with the first argument on the Interactable of the entity that Place.Find returns
 * for the second argument, then succeeds at once.
 */
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class DisableIcon : Action
    {
        public override string Name => "DisableIcon";

        public override int ArgumentCount => 2;

        [Arguments(typeof(string), typeof(Entity))]
        public DisableIcon(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            Place.Find(Arguments[1]).Interactable().Disable(Arguments[0]);
            Succeed();
        }
    }
}
