using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Adjusts the speed of an Animator with modifiers.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class AnimatorSpeedController : MonoBehaviour
    {
        private float BaseSpeedValue;

        private Animator Animator;

        private readonly Dictionary<string, float> SpeedModifiers =
            new Dictionary<string, float>();

        public void Awake()
        {
            Animator = GetComponent<Animator>();
            // The base speed is captured once in Awake; later direct speed changes are
            // overwritten.
            BaseSpeedValue = Animator.speed;
        }

        /// <summary>
        /// Sets a modifier value for the Animator's set speed.
        /// This value is Multiplicative (so 1.0 won't alter it)
        /// </summary>
        public void SetModifier(string key, float speed)
        {
            // Setting the same key replaces its value. For example, 0.5 and 2 under two keys
            // multiply back to the base speed, and 0 halts the animator.
            SpeedModifiers[key] = speed;
            UpdateAnimatorSpeed();
        }

        private void UpdateAnimatorSpeed()
        {
            Animator.speed = CalculateSpeed();
        }

        private float CalculateSpeed()
        {
            float speed = BaseSpeedValue;
            foreach (float speedMultiplier in SpeedModifiers.Values)
            {
                speed *= speedMultiplier;
            }
            return speed;
        }
    }
}
