/*
 * Writes its single argument into the narration panel's text, found through the Parchment and then
 * Text children, and succeeds at once. A null argument becomes an empty string.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetNarration : Action
    {
        public override string Name => "SetNarration";
        public override int ArgumentCount => 1;

        private string target;
        public SetNarration(string[] arguments) : base(arguments)
        {
            target = arguments[0] ?? string.Empty;
        }
        protected override void OnStart()
        {
            UIManager.narration.transform.Find("Parchment").Find("Text").GetComponent<Text>().text = target;
            Succeed();
        }
    }
}
