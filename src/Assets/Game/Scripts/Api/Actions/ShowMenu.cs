/*
 * Shows the menu and disables input, then succeeds at once. The static shown flag records that the
 * menu has been displayed, and HideMenu reads it.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class ShowMenu : Action
    {
        public override string Name => "ShowMenu";
        public override int ArgumentCount => 0;
        public static bool shown = false;

        protected override void OnStart()
        {
            UIManager.menu.gameObject.SetActive(true);
            Renlavex.Controls.Input.isEnabled = false;
            shown = true;
            Succeed();
        }

        protected override void OnSucceed()
        {
            // The first successful ShowMenu marks the manager as started. ActionManager.Stop is
            // what clears the flag again.
            if (!ActionManager.Started)
                ActionManager.Started = true;
        }
        protected override void OnStop()
        {
            UIManager.menu.gameObject.SetActive(false);
            Renlavex.Controls.Input.isEnabled = true;
        }
    }
}
