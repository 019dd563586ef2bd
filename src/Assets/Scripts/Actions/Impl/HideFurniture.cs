/*
 * Hides a furniture entity when the action starts and succeeds in the same call. Stopping the
 * action shows the furniture again, which makes it the reverse of ShowFurniture.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class HideFurniture : Action
    {
        private Furniture furniture;

        public override string Name => "HideFurniture";

        public override int ArgumentCount => 1;

        [Arguments(typeof(Furniture))]
        public HideFurniture(params string[] args) : base(args) { }

        protected override void OnStart()
        {
            furniture = Place.Find(Arguments[0]).Furniture();
            furniture.Hide();
            Succeed();
        }

        protected override void OnStop()
        {
            // furniture is only set in OnStart, so a stop before start finds it null and does
            // nothing.
            if (furniture)
            {
                furniture.Show();
            }
        }

    }
}
