/*
 * Shows a single star counter and the tier name for the top PvP tier, and each animation call
 * steps the count by one and invokes its completion callback CountUpTime seconds later. A streak
 * star is counted the same way as a normal star here.
 */
using BravoNor.Utilities;
using TMPro;
using UnityEngine;

namespace BravoNor.PVP
{
    public class PvpMaxTierView : MonoBehaviour, AnimatedPvpRankProgressView
    {
        public PvpRankStarView Star;
        public TextMeshProUGUI TierText;
        public float CountUpTime = 0.3f;
        /// <summary>
        /// Local copy of the star count, seeded by SetData and changed only by the gain and loss
        /// steps.
        /// </summary>
        private int StarCount;

        public void SetData(PvpRankProfileData data)
        {
            StarCount = data.CurrentStars;
            Star.SetCount(StarCount);
            TierText.text = data.TierName;
        }

        public void SetVisibility(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }

        /// <summary>
        /// With CurrentStars at 5 and two gains, each started from the previous callback, the
        /// display shows 6 and then 7, and each callback fires 0.3 s after its step with the
        /// default CountUpTime.
        /// </summary>
        public void AnimateSingleStarGain(System.Action singleStarGainComplete)
        {
            GainStar();
            TweenFactory.GetInstance().DelayedCall(CountUpTime, singleStarGainComplete);
        }

        public void AnimateSingleStreakStarGain(System.Action singleStreakStarGainComplete)
        {
            AnimateSingleStarGain(singleStreakStarGainComplete);
        }

        public void AnimateSingleStarLoss(System.Action singleStarLossComplete)
        {
            LoseStar();
            TweenFactory.GetInstance().DelayedCall(CountUpTime, singleStarLossComplete);
        }

        private void GainStar()
        {
            ++StarCount;
            Star.SetCount(StarCount);
        }

        private void LoseStar()
        {
            --StarCount;
            Star.SetCount(StarCount);
        }
    }
}
