/*
 * Sets a character's eye colour by name. The constructor resolves the character and the colour
 * once, so an unknown name throws when the action is built, and starting hands the colour to the
 * character's Customization and succeeds at once. The shared table also gives EyeColor its RGB
 * values through GetColor.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    public class SetEyeColor : Action
    {
        public enum EyeColors
        {
            BROWN, BLUE, GREEN, HAZEL, GREY
        }

        private static readonly Dictionary<EyeColors, Color> colors = new Dictionary<EyeColors, Color>
        {
            { EyeColors.BROWN, new Color(0.4f, 0.25f, 0.1f) },
            { EyeColors.BLUE, new Color(0.2f, 0.45f, 0.8f) },
            { EyeColors.GREEN, new Color(0.25f, 0.55f, 0.25f) },
            { EyeColors.HAZEL, new Color(0.55f, 0.45f, 0.2f) },
            { EyeColors.GREY, new Color(0.55f, 0.6f, 0.65f) }
        };

        /// <summary>
        /// Throws KeyNotFoundException for a value outside the table, such as an integer cast to
        /// EyeColors.
        /// </summary>
        public static Color GetColor(EyeColors color)
        {
            return colors[color];
        }

        private EyeColors color;
        private Character character;

        public override string Name => "SetEyeColor";

        public override int ArgumentCount => 2;

        [Arguments(typeof(Character), typeof(string))]
        public SetEyeColor(params string[] args) : base(args)
        {
            character = Place.Find(args[0]).Character();
            // IsDefined on a string matches names exactly, so upper-casing lets "blue" pass as
            // BLUE, while "1" fails.
            if (!Enum.IsDefined(typeof(EyeColors), args[1].ToUpper())) throw new ActionArgumentException(this, "Specified eye color does not exist", args[1]);
            color = (EyeColors)Enum.Parse(typeof(EyeColors), args[1].ToUpper());
        }

        protected override void OnStart()
        {
            character.GetComponent<Customization>().SetColor(color);
            Succeed();
        }
    }
}
