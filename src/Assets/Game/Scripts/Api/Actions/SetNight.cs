using UnityEngine;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetNight : Action
    {
        public override string Name => "SetNight";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager ui = UIManager.uiManager;

            RenderSettings.skybox = ui.nightSky;

            foreach (MeshRenderer renderer in Object.FindObjectsOfType<MeshRenderer>())
            {
                if (renderer.sharedMaterial == ui.dayForest)
                {
                    renderer.material = ui.nightForest;
                }
            }

            ui.DayLight.SetActive(false);
            ui.NightLight.SetActive(true);

            foreach (Place saida in Object.FindObjectsOfType<Place>())
            {
                Transform dayTransforma = saida.transform.Find("DayTime");
                Transform nightTransforma = saida.transform.Find("NightTime");

                if (dayTransforma)
                    dayTransforma.gameObject.SetActive(false);

                if (nightTransforma)
                    nightTransforma.gameObject.SetActive(true);
            }

            Succeed();
        }
    }
}
