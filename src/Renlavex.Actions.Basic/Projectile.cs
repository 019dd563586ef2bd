/*
 * Moves a spawned effect object from one entity toward another as a timed action. OnStart resolves
 * the source by name and the target relative to the source's place, then spawns the effect prefab
 * at the source's position and rotation. OnUpdate moves it each frame between both positions,
 * raised by originY, along the prefab's curve, until it reaches the target (success) or an end
 * disappears (failure). Success, failure and stop each destroy the spawned object.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using UnityEngine;
using static Renlavex.Actions.Basic.Projectile;

namespace Renlavex.Actions.Basic
{
    public class Projectile : Action
    {
        public enum Projectiles
        {
            Fireball,
            Fireball1
        }

        private AnimationCurveInstance curve;
        private GameObject projectile;
        private GameObject source, target;
        private float t;
        private const float speed = 1;
        private const float originY = 1.13f;

        public override string Name
        {
            get { return "Projectile"; }
        }

        public override int ArgumentCount
        {
            get
            {
                return 2;
            }
        }


        [Arguments(typeof(Entity), typeof(Optional<Entity>))]
        public Projectile(params string[] args) : base(args) { }

        protected override void OnStart()
        {
            source = Place.Find(Arguments[0]);

            if (source)
            {
                // The target is found with the source's current place as context; a missing second
                // argument leaves it null, and the action fails.
                target = Arguments.Length > 1 ? Place.Find(Arguments[1], source.CurrentPlace()) : null;
                if (target)
                {
                    Projectiles projectileEffect = Projectiles.Fireball;
                    if (Arguments.Length > 2)
                    {
                        // When the third argument names no member, TryParse writes the enum's
                        // default, Fireball, so an unknown value still gives a Fireball.
                        Enum.TryParse(Arguments[2], out projectileEffect);
                    }
                    projectile = CreateProjectile(projectileEffect);
                }
                else
                {
                    Fail();
                }
            }
            else
            {
                Fail();
            }
        }

        private GameObject CreateProjectile(Projectiles projectileEffect)
        {
            // The prefab is fetched by the member's name, e.g. Fireball1 asks PrefabManager for
            // "Fireball1".
            GameObject p = Instantiate(PrefabManager.Get(projectileEffect.ToString()));
            p.transform.position = source.transform.position;
            p.transform.rotation = source.transform.rotation;
            curve = p.GetComponent<AnimationCurveInstance>();
            return p;
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                if (projectile)
                {
                    if (target && projectile.transform.position == Adjust(target.transform.position))
                    {
                        Succeed();
                    }
                    else if (source && target && projectile)
                    {
                        // t counts seconds since start; with speed 1 the curve is sampled at
                        // elapsed time, e.g. Evaluate(0.5) after half a second, and Lerp clamps
                        // the result to the segment.
                        t += Time.deltaTime;
                        float z = t * speed;
                        projectile.transform.position = Vector3.Lerp(Adjust(source.transform.position), Adjust(target.transform.position), curve.Evaluate(z));
                    }
                    else
                    {
                        Fail();
                    }
                }
            }
        }

        private Vector3 Adjust(Vector3 v)
        {
            // Raises a point by originY, e.g. (0, 0, 5) becomes (0, 1.13, 5), so flight and
            // arrival use that height rather than the transform origin.
            return new Vector3(v.x, v.y + originY, v.z);
        }

        protected override void OnSucceed()
        {
            if (projectile)
            {
                Destroy(projectile);
            }
        }

        protected override void OnFail()
        {
            if (projectile)
            {
                Destroy(projectile);
            }
        }

        protected override void OnStop()
        {
            if (projectile)
            {
                Destroy(projectile);
            }
        }
    }
}
