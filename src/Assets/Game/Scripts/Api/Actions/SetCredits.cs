/*
 * Puts the text of its single argument into the credits panel and succeeds at once.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetCredits : Action
    {
        public override string Name => "SetCredits";
        public override int ArgumentCount => 1;

        private string target;
        public SetCredits(string[] arguments) : base(arguments)
        {
            // A null argument is stored as an empty string, so SetContent never receives null.
            target = arguments[0] ?? string.Empty;
        }
        protected override void OnStart()
        {
            UIManager.credits.SetContent(target);
            Succeed();
        }
    }
}
