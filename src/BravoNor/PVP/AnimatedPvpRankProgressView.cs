/*
 * Animates a single star gain, streak star gain or star loss, and each call takes an action to run
 * when that animation completes.
 */
using BravoNor.PVP;

namespace BravoNor.PVP
{
    public interface AnimatedPvpRankProgressView
    {
        void AnimateSingleStarGain(System.Action singleStarGainComplete);

        void AnimateSingleStreakStarGain(System.Action singleStreakStarGainComplete);

        void AnimateSingleStarLoss(System.Action singleStarLossComplete);
    }
}
