/*
 * Validates a name and an optional one-letter body code when the action is built, then
 * instantiates the matching character prefab under that name when the action starts. The
 * constructor rejects a name that Place.Find already resolves and any unknown code, so OnStart
 * does no checking of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using Renlavex.Entities;
using System;
using Random = UnityEngine.Random;

namespace Renlavex.Actions
{
    public class CreateCharacter : Action
    {
        public string name;
        private string type;

        public override string Name => "CreateCharacter";

        public override int ArgumentCount => 1;

        public CreateCharacter(params string[] args) : base(args)
        {
            name = args[0];
            // Maps a single letter to the prefab name handed to PrefabManager. The second argument
            // is upper-cased before lookup, so "c" and "C" both pick Female25.
            Dictionary<string, string> types = new Dictionary<string, string>
            {
                {"A", "Female16"},
                {"B", "Male16"},
                {"C", "Female25"},
                {"D", "Male25"},
                {"E", "Female40"},
                {"F", "Male40"},
                {"G", "Female70"},
                {"H", "Male70"}
            };
            if (Place.Find(args[0]))
            {
                throw new ActionArgumentException(this, "An entity with the same name already exists");
            }
            // With no second argument the body type falls back to the entry for A, which is
            // Female16.
            type = types["A"];
            if (args.Length > 1)
            {
                if (types.ContainsKey(args[1].ToUpper()))
                {
                    type = types[args[1].ToUpper()];
                }
                else
                {
                    throw new ActionArgumentException(this, "The specified body type does not exist");
                }
            }
        }

        protected override void OnStart()
        {
            GameObject newGameObject = UnityEngine.Object.Instantiate(PrefabManager.Get(type));
            newGameObject.name = name;
            Succeed();
        }
    }
}
