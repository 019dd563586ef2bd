/*
 * Turns on the scene's Input component through EnableInstantly and succeeds in the same start,
 * taking no arguments.
 */
using UnityEngine;
using Input = Renlavex.Controls.Input;

namespace   Renlavex.Actions
{

    public class EnableInput : Action
    {
        public override string Name => "EnableInput";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            Object.FindObjectOfType<Input>().EnableInstantly();
            Succeed();
        }
    }
}
