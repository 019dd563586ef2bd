/*
 * Sets a facial expression on a character's Customization component and resets it to NEUTRAL when
 * the action is stopped. The constructor validates the optional expression name against
 * Customization.Expressions and defaults to NEUTRAL. OnStart resolves the character by name,
 * applies the expression as a string and succeeds at once.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using UnityEngine;

namespace Renlavex.Actions
{
    public class SetExpression : Action
    {
        public override string Name => "SetExpression";

        protected int min => 1;

        protected int max => 10;

        protected int defaultValue => max;

        public override int ArgumentCount => 1;

        string expression;

        Customization customization;

        [Arguments(typeof(Character), typeof(Optional<string>))]
        public SetExpression(params string[] arguments) : base(arguments)
        {
            if (arguments.Length > 1)
            {
                // Names are upper-cased before the check, so neutral, Neutral and NEUTRAL are all
                // accepted and stored as NEUTRAL.
                if (Enum.IsDefined(typeof(Customization.Expressions), arguments[1].ToUpper()))
                {
                    expression = arguments[1].ToUpper();
                }
                else
                {
                    throw new ActionArgumentException(this, "Specified expression does not exist");
                }
            }
            else
            {
                expression = Customization.Expressions.NEUTRAL.ToString();
            }
        }

        protected override void OnStart()
        {
            GameObject entity = Place.Find(Arguments[0]);
            customization = entity.GetComponent<Customization>();
            customization.Set(expression);
            Succeed();
        }

        protected override void OnStop()
        {
            // customization is only set by OnStart, so a stop before start leaves the face
            // untouched.
            if (customization)
            {
                customization.Set(Customization.Expressions.NEUTRAL.ToString());
            }
        }
    }
}
