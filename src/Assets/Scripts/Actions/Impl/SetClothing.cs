/*
 * Changes a character's outfit through its Customization component, defaulting to NAKED when no
 * outfit name is given. The constructor resolves the character and validates the upper-cased
 * outfit name. OnStart therefore only parses the stored name into Outfits and applies it.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System;

namespace Renlavex.Actions
{
    public class SetClothing : Action
    {
        public string name;
        public string outfit = Outfits.NAKED.ToString();
        private Character character;

        public override string Name => "SetClothing";

        public override int ArgumentCount => 1;

        [Arguments(typeof(Character),typeof(Optional<string>))]
        public SetClothing(params string[] args) : base(args)
        {
            character = Place.Find(args[0]).Character();
            if (args.Length > 1)
            {
                // Validation happens at construction, so the character must already exist when the
                // action is built, not only when it runs.
                if (!character.GetComponent<Customization>().OutfitExists(args[1].ToUpper())) throw new ActionArgumentException(this, "Specified outfit does not exist", args[1]);
                outfit = args[1].ToUpper();
            }
        }

        protected override void OnStart()
        {
            character.GetComponent<Customization>().Set((Outfits)Enum.Parse(typeof(Outfits), outfit));
            Succeed();
        }
    }
}
