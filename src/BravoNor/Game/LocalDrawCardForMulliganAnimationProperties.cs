/*
 * Serializable tuning values for the mulligan draw: start and end scale, rotation and start
 * position, the gap between cards, the duration, and LeanTween easing curves for rotation, scale
 * and movement. The defaults shrink each card from 0.8 to 0.35 scale and turn it from -80 to 0
 * degrees.
 */
namespace BravoNor.Game
{
    using System;
    using UnityEngine;

    [Serializable]
    public class LocalDrawCardForMulliganAnimationProperties
    {
        public Vector3 InitialScale = new Vector3(0.8f, 0.8f, 0.8f);
        public Vector3 InitialPosition = new Vector3(8, 0, 0);
        public float InitialRotationDegrees = -80f;
        public Vector3 FinalScale = new Vector3(0.35f, 0.35f, 0.35f);
        public float FinalRotationDegrees = 0;
        public float TimeBetweenEachCard = 0.2f;
        public float AnimationTime = 0.7f;

        public LeanTweenType RotationCurve = LeanTweenType.easeInCubic;
        public LeanTweenType ScaleCurve = LeanTweenType.easeInCubic;
        public LeanTweenType MoveCurve = LeanTweenType.easeInCubic;
    }
}
