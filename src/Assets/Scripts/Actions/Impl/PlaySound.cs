/*
 * Plays a named sound effect, optionally looping. It plays from a target entity's Sound component
 * when that exists and from the camera's sound source otherwise. The constructor validates the
 * sound name against SFX.Sounds and interprets the remaining arguments. OnStart fetches the clip
 * through the UI manager's SFX table and succeeds immediately after starting playback.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.UI;
using System;
using UnityEngine;

namespace Renlavex.Actions
{
    public class PlaySound : Action
    {
        public override string Name => "PlaySound";

        public override int ArgumentCount => 1;

        bool repeat = false;

        GameObject entity;

        public PlaySound(params string[] args) : base(args)
        {
            // Sound names match regardless of case, because they are upper-cased here before the
            // enum check and again before parsing in OnStart.
            if (!Enum.IsDefined(typeof(SFX.Sounds), args[0].ToUpper()))
            {
                throw new ActionArgumentException(this, "The specified sound effect does not exist", args[0]);
            }
            // With three arguments the order is sound, target, repeat flag, and the target must
            // exist. Only the text true, in any case, turns repeat on.
            if (args.Length > 2)
            {
                if (args[2].ToLower() == "true")
                {
                    repeat = true;
                }
                entity = Place.Find(args[1]);
                if (!entity)
                {
                    throw new ActionArgumentException(this, "The specified target does not exist", args[1]);
                }
            }
            else if (args.Length > 1)
            {
                // With two arguments the second is either a repeat flag or a target name. true
                // sets repeat, false plays once from the camera, and anything else must name an
                // existing object.
                if (args[1].ToLower() == "true")
                {
                    repeat = true;
                    return;
                }
                else if (args[1].ToLower() != "false")
                {
                    entity = Place.Find(args[1]);
                    if (!entity)
                    {
                        throw new ActionArgumentException(this, "The specified target does not exist", args[1]);
                    }
                }
            }
        }

        protected override void OnStart()
        {
            SFX.Sounds sound = (SFX.Sounds)Enum.Parse(typeof(SFX.Sounds), Arguments[0].ToUpper());
            AudioClip se = UIManager.uiManager.sfx.Get(sound);
            // Falls back to the camera when no target was given or the target has no Sound
            // component, so the sound still plays in both cases.
            if (Arguments.Length > 1 && entity && entity.GetComponent<Renlavex.Entities.Sound>())
            {
                Place.Find(Arguments[1]).GetComponent<Renlavex.Entities.Sound>().Play(se, repeat);
            }
            else
            {
                CameraControl.Sound.Play(se, repeat);
            }
            Succeed();
        }
    }
}
