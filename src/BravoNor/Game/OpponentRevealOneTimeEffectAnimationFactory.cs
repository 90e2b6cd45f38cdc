/*
 * Holds the inspector-tuned timings, curves and arrow settings for the opponent one-time effect
 * reveal. The factory hands the same properties object and tooltip to every animation it creates.
 * Because the properties are a class, all created animations share one instance, so changes made
 * at run time reach each of them.
 */
using UnityEngine;

namespace BravoNor.Game
{
    [System.Serializable]
    public class OpponentRevealOneTimeEffectAnimationProperties
    {
        public string ArrowPrefabPath;
        public Vector3 ToBoardUntargetedPosition = Vector3.zero;
        public float ToBoardAnimationTime = 0.8f;
        public LeanTweenType ToBoardAnimationCurve = LeanTweenType.linear;
        public float TimeCardIsFullyShown = 2f;
        public float ToTargetAnimationTime = 0.8f;
        public LeanTweenType ToTargetAnimationCurve = LeanTweenType.linear;
        public float TimeCardIsOnTarget = 0.5f;
        /// <summary>
        /// The shown time is divided among these loops, so each arrow pass lasts
        /// TimeCardIsFullyShown divided by ArrowLoopTimes, which is 1 with these defaults.
        /// </summary>
        public int ArrowLoopTimes = 2;
        public float ArrowOffsetFromTarget = -1.5f;
        public LeanTweenType ArrowTravelCurve = LeanTweenType.linear;
    }

    public class OpponentRevealOneTimeEffectAnimationFactory : MonoBehaviour, RevealOneTimeEffectAnimationFactory
    {
        public OpponentRevealOneTimeEffectAnimationProperties AnimationProperties;
        public CardToolTipViewComponent SelectedCardToolTip;

        public RevealOneTimeEffectAnimation CreateAnimation(EffectAnimationFactory factory)
        {
            OpponentRevealOneTimeEffectAnimation animation = factory.CreateEffectAnimation<OpponentRevealOneTimeEffectAnimation>();
            animation.AnimationProperties = AnimationProperties;
            animation.SelectedCardToolTip = SelectedCardToolTip;
            return animation;
        }
    }
}
