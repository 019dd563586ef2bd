/*
 * Points a character's IK look target at an entity or position, or passes null when no target is
 * given. It passes null again if the action fails or is stopped. The constructor only rejects a
 * character looking at itself; OnStart resolves the names with Place.Find and succeeds
 * immediately.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class LookAt : Action
    {
        Character character;
        GameObject target;

        public override string Name => "LookAt";

        public override int ArgumentCount => 1;

        [Arguments(typeof(Character), typeof(Optional<IPosition>))]
        public LookAt(params string[] args) : base(args)
        {
            if(args.Length > 1)
            {
                if (args[0] == args[1])
                {
                    throw new ActionArgumentException(this, "Target must not be the same entity");
                }
            }
        }

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]).Character();
            if (Arguments.Length > 1)
                target = Place.Find(Arguments[1]);
            character.IK.LookAt(Target(target));
            Succeed();
        }

        /// <summary>
        /// Entities are looked at through their LookPosition, and other objects through their own
        /// transform. A missing target yields null, the same value OnFail and OnStop pass.
        /// </summary>
        private Transform Target(GameObject target)
        {
            Entity entity = null;
            if (target)
            {
                if (entity = target.Entity())
                {
                    return entity.LookPosition;
                }
            }
            return target?.transform;
        }

        protected override void OnFail()
        {
            if(character)
                character.IK.LookAt(null);
        }

        protected override void OnStop()
        {
            if(character)
                character.IK.LookAt(null);
        }
    }
}
