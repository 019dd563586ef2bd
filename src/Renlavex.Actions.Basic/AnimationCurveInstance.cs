using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// The curve that a projectile follows from its source (0) to its target (1).
    /// </summary>
    public class AnimationCurveInstance : MonoBehaviour
    {
        public AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

        public float Evaluate(float time)
        {
            return curve.Evaluate(time);
        }
    }
}
