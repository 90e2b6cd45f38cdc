/*
 * Builds before and after rank profiles, then checks what StarRewardsCalculator derives from them
 * and what StarRewardsScreenView writes when driven with the same pairs. The calculator takes the
 * after profile first and the before profile second. The view tests set the three template strings
 * first and then read the star text and the tier text after each sequence.
 */
using BravoNor.GameOver;
using BravoNor.PVP;
using Xunit;

namespace BravoNor.Tests.Battle.Client
{
    // After a ranked game the star screen shows the stars won, apart from the streak stars, and
    // whether the rank or the tier went up; the game over flow skips the screen when no star moved.
    public class StarRewardsTests
    {
        /// <summary>
        /// Argument order is rank, current stars, stars needed in the rank, tier name, streak
        /// stars.
        /// </summary>
        private static PvpRankProfileData Profile(int rank, int stars, int totalInRank, string tier, int streak)
        {
            return new PvpRankProfileData
            {
                CurrentRank = rank,
                CurrentStars = stars,
                TotalStarsInRank = totalInRank,
                TierName = tier,
                StreakStars = streak
            };
        }

        [Fact]
        public void ARankUpCountsTheStarsLeftInTheOldRankAndSplitsOffTheStreak()
        {
            // Rank 4 with 3 of 5 stars up to rank 5 with 2 stars: 5 − 3 = 2 stars finish rank 4,
            // and 2 more in rank 5 make 4; the 1 streak star is split off, leaving 3.
            var before = Profile(4, 3, 5, "Tier A", 0);
            var after = Profile(5, 2, 5, "Tier B", 1);

            var calculator = new StarRewardsCalculator(after, before);

            Assert.True(calculator.WillRankUp);
            Assert.True(calculator.WillTierUp);
            Assert.Equal(1, calculator.StreakStarsToGain);
            Assert.Equal(3, calculator.StarsToGain);
        }

        [Fact]
        public void ALostStarHasNoStreakAndNoRankUp()
        {
            // 3 stars down to 2 in the same rank gives −1; the streak falls from 2 to 0, yet the
            // streak gain is expected to be 0, not −2.
            var before = Profile(4, 3, 5, "Tier A", 2);
            var after = Profile(4, 2, 5, "Tier A", 0);

            var calculator = new StarRewardsCalculator(after, before);

            Assert.False(calculator.WillRankUp);
            Assert.False(calculator.WillTierUp);
            Assert.Equal(0, calculator.StreakStarsToGain);
            Assert.Equal(-1, calculator.StarsToGain);
        }

        [Fact]
        public void TheScreenShowsTheStarsAndTheTierReached()
        {
            var view = new UnityEngine.GameObject("stars").AddComponent<StarRewardsScreenView>();
            view.SetTemplateText("Gained {0} stars", "Lost {0} stars", "Reached lead tier");

            view.AnimateRankUpSequence(new StarRewardsCalculator(Profile(5, 2, 5, "Tier B", 1), Profile(4, 3, 5, "Tier A", 0)));
            // The gain text shows 4, the 3 plain stars plus the 1 streak star; the tier text is
            // filled because the tier name changed.
            Assert.Equal("Gained 4 stars", view.StarChangeText);
            Assert.Equal("Reached lead tier", view.TierText);

            view.AnimateRankUpSequence(new StarRewardsCalculator(Profile(4, 2, 5, "Tier A", 0), Profile(4, 3, 5, "Tier A", 2)));
            // The loss template gets the size of the change, 1 rather than −1, and with no tier
            // change the tier text is empty.
            Assert.Equal("Lost 1 stars", view.StarChangeText);
            Assert.Equal(string.Empty, view.TierText);
        }
    }
}
