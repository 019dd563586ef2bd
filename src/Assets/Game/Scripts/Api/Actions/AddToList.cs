/*
 * Adds the entity named by the first argument to UIManager's list, passing the second argument or
 * an empty string, then succeeds at once.
 */
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    public class AddToList : Action
    {
        public override string Name => "AddToList";
        public override int ArgumentCount => 1;

        [Arguments(typeof(Entity), typeof(Optional<string>))]
        public AddToList(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            UIManager.list.Add(Arguments[0], Arguments.Length > 1 ? Arguments[1] : "");
            Succeed();
        }
    }
}
