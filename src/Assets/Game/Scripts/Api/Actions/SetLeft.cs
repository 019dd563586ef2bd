/*
 * Puts the character named by the argument on the left side of the dialogue. When no object is
 * found, it hides the speaker slot and succeeds without locking. Otherwise it locks the character
 * through Lockable and finishes in the lock callback, and OnSucceed releases that lock.
 */
using UnityEngine;
using Renlavex.Entities;
using System;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetLeft : Action
    {
        public override string Name => "SetLeft";
        public override int ArgumentCount => 1;

        [Arguments(typeof(Character))]
        public SetLeft(params string[] arguments) : base(arguments)
        {
        }

        private GameObject left;
        private DialogueScript dialog;

        protected override void OnStart()
        {
            dialog = UIManager.dialog;
            left = Place.Find(Arguments[0]);

            // The missing-character path succeeds rather than failing, so a script can clear the
            // left slot this way.
            if (!left)
            {
                UIManager.dialog.ShowSpeaker(false);
                Succeed();
                return;
            }

            Lockable.Lock(left, OnUnlocked);
        }

        private void OnUnlocked()
        {
            // If the action is no longer running when the lock arrives, the lock is handed back at
            // once and the dialogue is left unchanged.
            if (Status != Status.Running)
            {
                Wrap();
                return;
            }

            dialog.SetLeft(left);
            UIManager.dialog.ShowSpeaker(true);
            Succeed();
        }

        protected override void OnSucceed()
        {
            Wrap();
            base.OnSucceed();
        }

        private void Wrap()
        {
            if (left)
            {
                Lockable.Unlock(left);
            }
        }
    }
}
