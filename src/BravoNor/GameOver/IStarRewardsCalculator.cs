/*
 * Read-only results of a PvP star reward calculation: the earlier rank data, whether the rank or
 * tier goes up, and how many normal and streak stars are gained.
 */
using BravoNor.PVP;

namespace BravoNor.GameOver
{
    public interface IStarRewardsCalculator
    {
        PvpRankProfileData PreviousData
        {
            get;
        }

        bool WillRankUp
        {
            get;
        }

        bool WillTierUp
        {
            get;
        }

        int StarsToGain
        {
            get;
        }

        int StreakStarsToGain
        {
            get;
        }
    }
}
