/*
 * Enables an icon on the interactable named by the third argument, with the first, second and
 * fourth arguments, and succeeds at once.
 */
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class EnableIcon : Action
    {
        private bool isDefault;

        public override string Name => "EnableIcon";

        public override int ArgumentCount => 4;

        [Arguments(typeof(string), typeof(string), typeof(Entity), typeof(string), typeof(Optional<string>))]
        public EnableIcon(params string[] arguments) : base(arguments)
        {
            // A fifth argument must read true or false, or bool.Parse throws.
            isDefault = arguments.Length > 4 && bool.Parse(arguments[4]);
        }

        protected override void OnStart()
        {
            Place.Find(Arguments[2]).Interactable().Enable(Arguments[0], Arguments[1], Arguments[3], isDefault);
            Succeed();
        }
    }
}
