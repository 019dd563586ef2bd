/*
 * Opens the on-screen list for an entity and succeeds at once. The optional second argument gives
 * the label; otherwise the found object's name is used. The label is cut to the part after its
 * last dot.
 */
using Renlavex.Entities;
using Renlavex.UI;
using UnityEngine;
using Input = Renlavex.Controls.Input;

namespace  Renlavex.Actions
{

    public class ShowList : Action
    {
        public override string Name => "ShowList";
        public override int ArgumentCount => 1;

        private GameObject target;
        private string name;

        [Arguments(typeof(Entity), typeof(Optional<string>))]
        public ShowList(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            target = Place.Find(Arguments[0]);

            if (Arguments.Length > 1)
                name = Arguments[1];
            else
                name = target.name;

            ListScript list = UIManager.list;
            Input.isEnabled = false;
            // For example, "Chest.Inventory" becomes "Inventory", while "Bag" has no dot and stays
            // whole.
            string text = name.Contains(".") ? name.Substring(name.LastIndexOf('.') + 1) : name;
            list.GetComponent<ListScript>().Show(target, text);
            Succeed();
        }
    }
}
