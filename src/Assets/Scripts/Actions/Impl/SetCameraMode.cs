/*
 * Parses a camera mode name when built, throwing on an unknown one, and switches the camera to
 * that mode when started.
 */
using Renlavex.Controls;
using System;

namespace Renlavex.Actions
{
    public class SetCameraMode : Action
    {
        private CameraControl.CameraMode mode;

        public override string Name => "SetCameraMode";

        public override int ArgumentCount => 1;

        public SetCameraMode(params string[] arguments) : base(arguments)
        {
            // TryParse ignores case and also accepts numbers, so IsDefined rejects a value such as
            // "99" that names no mode.
            if (!Enum.TryParse(arguments[0], true, out mode) || !Enum.IsDefined(typeof(CameraControl.CameraMode), mode))
            {
                throw new ActionArgumentException(this, "Specified camera mode does not exist", arguments[0]);
            }
        }

        protected override void OnStart()
        {
            CameraControl.Mode = mode;
            Succeed();
        }
    }
}
