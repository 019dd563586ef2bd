/*
 * Puts the character named by the argument on the right side of the dialogue. It fails when there
 * is no dialogue box. When no character is found, it hides the hearer slot and succeeds. Otherwise
 * it locks the character through Lockable, finishes in the callback and releases the lock in
 * OnSucceed.
 */
using UnityEngine;
using Renlavex.Entities;
using System;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetRight : Action
    {
        public override string Name => "SetRight";
        public override int ArgumentCount => 1;

        [Arguments(typeof(Character))]
        public SetRight(params string[] arguments) : base(arguments)
        {
        }

        private GameObject right;
        private DialogueScript dialog;

        protected override void OnStart()
        {
            dialog = UIManager.dialog;
            right = Place.Find(Arguments[0]);

            // The dialogue box is checked before the character, so with neither present the action
            // fails.
            if(!dialog)
            {
                Fail();
                return;
            }

            if (!right)
            {
                UIManager.dialog.ShowHearer(false);
                Succeed();
                return;
            }

            Lockable.Lock(right, OnUnlocked);
        }

        private void OnUnlocked()
        {
            // A lock that arrives after the action stopped running is released straight away
            // without touching the dialogue.
            if (Status != Status.Running)
            {
                Wrap();
                return;
            }

            dialog.SetRight(right);
            UIManager.dialog.ShowHearer(true);
            Succeed();
        }

        protected override void OnSucceed()
        {
            Wrap();
            base.OnSucceed();
        }

        private void Wrap()
        {
            if (right)
            {
                Lockable.Unlock(right);
            }
        }
    }
}
