/*
 * Sets a character's hair colour by name, as eye colours are set. The character and colour are
 * resolved when the action is built, so an unknown name throws then. Starting passes both the
 * colour's RGB value and its enum to Customization and succeeds at once.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    public class SetHairColor : Action
    {
        public enum HairColors
        {
            BLACK, BROWN, BLONDE, RED, GREY, WHITE
        }

        private static readonly Dictionary<HairColors, Color> colors = new Dictionary<HairColors, Color>
        {
            { HairColors.BLACK, new Color(0.05f, 0.05f, 0.05f) },
            { HairColors.BROWN, new Color(0.35f, 0.2f, 0.1f) },
            { HairColors.BLONDE, new Color(0.9f, 0.75f, 0.45f) },
            { HairColors.RED, new Color(0.6f, 0.2f, 0.05f) },
            { HairColors.GREY, new Color(0.5f, 0.5f, 0.5f) },
            { HairColors.WHITE, new Color(0.95f, 0.95f, 0.95f) }
        };

        /// <summary>
        /// Throws KeyNotFoundException for a value not in the table, such as an integer cast to
        /// HairColors.
        /// </summary>
        public static Color GetColor(HairColors color)
        {
            return colors[color];
        }

        private HairColors color;
        private Character character;

        public override string Name => "SetHairColor";

        public override int ArgumentCount => 2;

        [Arguments(typeof(Character), typeof(string))]
        public SetHairColor(params string[] args) : base(args)
        {
            character = Place.Find(args[0]).Character();
            // Names are matched exactly after upper-casing: "Blonde" becomes BLONDE and passes,
            // while a number or "ginger" throws.
            if (!Enum.IsDefined(typeof(HairColors), args[1].ToUpper())) throw new ActionArgumentException(this, "Specified hair color does not exist", args[1]);
            color = (HairColors)Enum.Parse(typeof(HairColors), args[1].ToUpper());
        }

        protected override void OnStart()
        {
            character.GetComponent<Customization>().SetColor(GetColor(color), color);
            Succeed();
        }
    }
}
