/*
 * Shows a furniture entity on start and succeeds immediately. Stopping the action hides the
 * furniture again, mirroring HideFurniture. The argument type is declared both by the Arguments
 * attribute and by an ArgumentTypes override that lists a single Furniture.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    public class ShowFurniture : Action
    {
        private Furniture furniture;

        public override string Name => "ShowFurniture";

        public override int ArgumentCount => 1;

        [Arguments(typeof(Furniture))]
        public ShowFurniture(params string[] args) : base(args) { }

        /// <summary>
        /// Builds a new list on each read, containing only Furniture, to match the one-argument
        /// signature.
        /// </summary>
        protected override List<Type> ArgumentTypes
        {
            get
            {
                List<Type> args = new List<Type>();
                args.Add(typeof(Furniture));
                return args;
            }
        }

        protected override void OnStart()
        {
            furniture = Place.Find(Arguments[0]).Furniture();
            furniture.Show();
            Succeed();
        }

        protected override void OnStop()
        {
            // Guards against a stop that comes before OnStart has looked up the furniture.
            if (furniture)
            {
                furniture.Hide();
            }
        }

    }
}
