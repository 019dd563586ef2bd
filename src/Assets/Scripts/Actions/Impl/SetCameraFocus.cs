/*
 * Points the camera at the entity named by the one argument, which the base constructor checks
 * names an entity, and succeeds in the same call.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class SetCameraFocus : Action
    {
        public override string Name => "SetCameraFocus";

        public override int ArgumentCount => 1;

        [Arguments(typeof(Entity))]
        public SetCameraFocus(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            CameraControl.Target = Place.Find(Arguments[0]).Entity();
            Succeed();
        }
    }
}
