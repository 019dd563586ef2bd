/*
 * Resolves the named character and switches its controls to a navigation-mesh obstacle, succeeding
 * in the same call. It keeps no per-frame state.
 */
using Renlavex.Entities;
using System;
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    [Serializable()]
    public class StopMovement : Action
    {
        Character character;

        public override string Name => "StopMovement";

        public override int ArgumentCount => 1;

        [Arguments(typeof(Character))]
        public StopMovement(params string[] arguments): base(arguments) { }

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]).Character();
            character.controls.EnableNavMeshObstacle();
            Succeed();
        }
    }
}
