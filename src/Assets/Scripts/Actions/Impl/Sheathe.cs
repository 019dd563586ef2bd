/*
 * Plays the sheathe animation on a character and banishes the item when the animation finishes.
 * The action succeeds once the animation has fully ended. If the action is stopped, the character
 * is given the item back in the right hand.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class Sheathe : Action
    {
        private GameObject item = null;

        Character character;

        public override string Name => "Sheathe";

        public override int ArgumentCount => 2;

        [Arguments(typeof(Character), typeof(Item))]
        public Sheathe(params string[] args) : base(args) { }

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]).Character();
            item = Place.Find(Arguments[1]);
            // The callback fires on animation exit events, and the Status checks ignore events
            // that arrive after the action has already ended. The item is banished on OnFinished,
            // while success waits for OnNoTransitionOrFullyFinished.
            character.Animate(Character.Animations.Sheathe, (a) => {
                if (Status == Status.Running && a == global::Renlavex.Controls.CharacterAnimation.AnimationExitEvent.OnFinished)
                {
                    item.Banish();
                }
                if (Status == Status.Running && a == global::Renlavex.Controls.CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
                {
                    Succeed();
                    return;
                }
            }, true);
        }

        protected override void OnStop()
        {
            // Puts the item back in the right hand, whether or not the banish has happened yet.
            if (character && item)
            {
                character.HoldRight(item);
            }
        }
    }
}
