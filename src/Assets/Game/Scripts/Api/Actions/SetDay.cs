using UnityEngine;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetDay : Action
    {
        public override string Name => "SetDay";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager ui = UIManager.uiManager;

            RenderSettings.skybox = ui.daySky;

            foreach (MeshRenderer renderer in Object.FindObjectsOfType<MeshRenderer>())
            {
                if (renderer.sharedMaterial == ui.nightForest)
                {
                    renderer.material = ui.dayForest;
                }
            }

            ui.DayLight.SetActive(true);
            ui.NightLight.SetActive(false);

            foreach (Place saida in Object.FindObjectsOfType<Place>())
            {
                Transform dayTransforma = saida.transform.Find("DayTime");
                Transform nightTransforma = saida.transform.Find("NightTime");

                if (dayTransforma)
                    dayTransforma.gameObject.SetActive(true);

                if (nightTransforma)
                    nightTransforma.gameObject.SetActive(false);
            }


            Succeed();
        }
    }
}
