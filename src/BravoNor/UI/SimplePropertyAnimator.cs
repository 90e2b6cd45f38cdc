/*
 * Base behaviour that plays an AnimationCurve over time and hands each sample to a subclass's
 * UpdateProperty for a target object. Awake caches the curve length and defaults the target to
 * this object. Start can apply the first frame and begin playback. Each Update while started
 * computes the elapsed time, applies the OnEnd rule once past the end, and samples the curve.
 */
using System;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.UI
{
    public abstract class SimplePropertyAnimator : MonoBehaviour
    {
        public enum EndBehaviour
        {
            Continue,	// Keeps playing past the end of the AnimationCurve (AnimationCurve will define behaviour)
            Loop,		// Start over from time 0
            Stop,		// Clamp to the end of the AnimationCurve
        }

        public AnimationCurve Animation;
        public bool StartOnActivate;
        public bool SetFirstFrameOnActivate;
        [Tooltip("What to do when we reach the end of the AnimationCurve. Continue: Keep playing past the end (AnimationCurve will define behaviour). Loop: Start over from time 0. Stop: Clamp play time to the end of the AnimationCurve.")]
        public EndBehaviour OnEnd;
        [Tooltip("If set, use global elapsed time and not a unique timer")]
        public bool UseGlobalTime;
        [Tooltip("Defaults to the object this behaviour is on")]
        public GameObject TargetGameObject;

        private bool Started;
        private float StartTime;
        private float AnimationLength;

        protected abstract void UpdateProperty(GameObject targetGameObject, float animationSample);

        public void Awake()
        {
            AnimationLength = CalculateAnimationLength(Animation);

            if (TargetGameObject == null)
            {
                TargetGameObject = gameObject;
            }
        }

        private static float CalculateAnimationLength(AnimationCurve animCurve)
        {
            // The length is the last key's time, measured from 0. A curve with no keys makes this
            // index -1 and throws.
            var lastKeyframe = animCurve.keys[animCurve.keys.Length - 1];
            return lastKeyframe.time;
        }

        public void Start()
        {
            if (SetFirstFrameOnActivate)
            {
                AnimatePropertyAtTime(0f);
            }

            if (StartOnActivate)
            {
                StartAnimation();
            }
        }

        public void StartAnimation()
        {
            Started = true;
            // Calling this while already playing restarts from the current time.
            StartTime = Time.time;
        }

        public void Update()
        {
            if (!Started)
            {
                return;
            }

            // Global time ignores StartTime, so every animator using it shares one phase based on
            // time since startup.
            float elapsedTime = UseGlobalTime ? Time.time : Time.time - StartTime;

            if (elapsedTime > AnimationLength)
            {
                elapsedTime = HandleAnimationEnded(elapsedTime);
            }

            AnimatePropertyAtTime(elapsedTime);
        }

        private float HandleAnimationEnded(float elapsedtime)
        {
            switch (OnEnd)
            {
                case EndBehaviour.Continue:
                    // The raw time passes through, and the curve's own post-wrap setting decides
                    // the sample.
                    return elapsedtime;
                case EndBehaviour.Stop:
                    Started = false;	// Leaves the last frame up, stops calculating things
                    // Returning the length draws the final frame once; after that Update exits
                    // early because Started is false.
                    return AnimationLength;
                case EndBehaviour.Loop:
                    // Example: length 2, elapsed 5.5 leaves 1.5 after two passes, and StartTime
                    // advances by 4. The length check prevents an endless loop on a zero-length
                    // curve.
                    while (AnimationLength > 0f && elapsedtime > AnimationLength)
                    {
                        elapsedtime -= AnimationLength;
                        StartTime += AnimationLength;
                    }
                    return elapsedtime;
            }

            // Reached only for an OnEnd value outside the three named cases.
            throw new ArgumentOutOfRangeException();
        }

        private void AnimatePropertyAtTime(float elapsedtime)
        {
            float animationSample = Animation.Evaluate(elapsedtime);
            UpdateProperty(TargetGameObject, animationSample);
        }

        /// <summary>
        /// Stopping leaves the property at its last sampled value.
        /// </summary>
        public void Stop()
        {
            Started = false;
        }
    }
}
