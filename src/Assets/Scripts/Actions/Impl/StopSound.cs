/*
 * Stops sound playback in one of three ways, chosen at construction. It can stop everything on the
 * camera's sound source, everything on a target entity's Sound component, or one named effect on
 * the camera or on a target. The choice is captured in the action delegate. OnStart runs it and
 * succeeds when it returns true; otherwise it fails with a soundNotPlaying message.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using UnityEngine;

namespace Renlavex.Actions
{
    public class StopSound : Action
    {
        public override string Name => "StopSound";

        public override int ArgumentCount => 0;

        bool repeat = false;

        SFX.Sounds sound;

        System.Func<bool> action;

        /// <summary>
        /// Without arguments, stopping the camera's sound always reports success.
        /// </summary>
        public StopSound() : base(new string[0])
        {
            action = delegate {
                CameraControl.Sound.Stop();
                return true;
            };
        }

        public StopSound(params string[] args) : base(args)
        {
            // With one argument, an object that has a Sound component takes priority over a sound
            // name. An entity whose name matches a sound effect is therefore stopped as an entity.
            if (Arguments.Length == 1)
            {
                GameObject entity = Place.Find(Arguments[0]);
                if (entity && entity.GetComponent<Renlavex.Entities.Sound>())
                {
                    action = delegate {
                        entity.GetComponent<Renlavex.Entities.Sound>().Stop();
                        return true;
                    };
                }
                else if (System.Enum.IsDefined(typeof(Renlavex.Entities.SFX.Sounds), args[0].ToUpper()))
                {
                    sound = (SFX.Sounds)System.Enum.Parse(typeof(SFX.Sounds), args[0].ToUpper());
                    action = delegate {
                        return CameraControl.Sound.Stop(sound);
                    };
                }
                else
                {
                    throw new ActionArgumentException(this, "The specified sound effect does not exist", args[0]);
                }
            }
            else
            {
                // With two arguments the order is sound, then target. The target is checked first,
                // so a missing target is reported even when the sound name is also wrong.
                GameObject entity = Place.Find(Arguments[1]);
                if (entity && entity.GetComponent<Renlavex.Entities.Sound>())
                {
                    if (System.Enum.IsDefined(typeof(Renlavex.Entities.SFX.Sounds), args[0].ToUpper()))
                    {
                        sound = (SFX.Sounds)System.Enum.Parse(typeof(SFX.Sounds), args[0].ToUpper());
                        action = delegate {
                            return entity.GetComponent<Renlavex.Entities.Sound>().Stop(sound);
                        };
                    }
                    else
                    {
                        throw new ActionArgumentException(this, "The specified sound effect does not exist", args[0]);
                    }
                }
                else
                {
                    throw new ActionArgumentException(this, "The specified target does not exist", args[1]);
                }
            }
        }

        protected override void OnStart()
        {
            if (action.Invoke())
            {
                Succeed();
            }
            else
            {
                // Only the delegates for a named sound can return false, so sound has always been
                // set by the time this message is built.
                Fail(ErrorMessages.soundNotPlaying(sound));
            }
        }
    }
}
