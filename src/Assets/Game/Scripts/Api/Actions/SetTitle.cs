/*
 * Sets the menu title from its single argument, truncated to a fixed length, and succeeds at once.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetTitle : Action
    {
        public override string Name => "SetTitle";
        public override int ArgumentCount => 1;

        private string target;
        public SetTitle(string[] arguments) : base(arguments)
        {
            target = arguments[0] ?? string.Empty;
        }
        protected override void OnStart()
        {
            // Keeps at most 42 characters: a 50-character title becomes its first 42, while a
            // 10-character title is unchanged.
            target = target.Substring(0, Mathf.Min(target.Length, 42));
            UIManager.menu.SetTitle(target);
            Succeed();
        }
    }
}
