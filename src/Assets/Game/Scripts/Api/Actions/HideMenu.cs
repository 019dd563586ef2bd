/*
 * Hides the menu and re-enables input, succeeding at once. Stopping shows the menu again and
 * disables input.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class HideMenu : Action
    {
        public override string Name => "HideMenu";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.menu.gameObject.SetActive(false);
            Controls.Input.isEnabled = true;
            Succeed();
        }
        protected override void OnSucceed()
        {
            // ShowMenu sets shown, so the menu is refreshed only after it has been displayed at
            // least once.
            if (ShowMenu.shown)
                UIManager.menu.UpdateMenu();
        }
        protected override void OnStop()
        {
            UIManager.menu.gameObject.SetActive(true);
            Controls.Input.isEnabled = false;
        }
    }
}
