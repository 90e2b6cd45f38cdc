/*
 * Updates one player's rating after a match using the usual logistic expected-score formula. It
 * scales the gap between the actual score (1 for a win, 0 for a loss, 0.5 otherwise) and the
 * expected score by kValue. It then clamps the result to MIN_ELO..MAX_ELO and truncates it to int.
 */
using System;

namespace BravoNor.Core.Utilities
{
    public class DefaultEloCalculator : EloCalculator
    {
        public const float WIN_SCORING_POINTS = 1f;
        public const float LOSS_SCORING_PONTS = 0f;
        public const float TIE_SCORING_POINTS = .5f;

        public const int MIN_ELO = 100;
        public const int MAX_ELO = 2100;
        
        public int CalculatePlayerElo(int playerElo, int opponentElo, int kValue, MatchResult result)
        {
            // The cast truncates toward zero, so a computed 1207.69 is returned as 1207 rather
            // than rounded up.
            return (int) CalculatePlayerEloFloat(playerElo, opponentElo, kValue, result);
        }
        
        private float CalculatePlayerEloFloat(float playerElo, float opponentElo, int kValue, MatchResult result)
        {
            var eloDiffTerm = (opponentElo - playerElo) / 400;
            // Expected score: player 1200 against opponent 1000 gives 10^-0.5 ≈ 0.316 and 1/1.316
            // ≈ 0.76, so a win with kValue 32 adds 32 × 0.24 ≈ 7.69.
            var scoreProbability = 1 / (float) (Math.Pow(10, eloDiffTerm) + 1);
            var scoringPoints = CalculateScoringPoints(result);
            var newElo = playerElo + kValue * (scoringPoints - scoreProbability);
            newElo = Math.Max(MIN_ELO, newElo);
            newElo = Math.Min(MAX_ELO, newElo);
            return newElo;
        }

        private float CalculateScoringPoints(MatchResult result)
        {
            switch (result)
            {
                case MatchResult.Loss:
                    return LOSS_SCORING_PONTS;
                case MatchResult.Win:
                    return WIN_SCORING_POINTS;
                // Any result other than Loss or Win scores 0.5, including Tie and any other enum
                // value.
                default:
                    return TIE_SCORING_POINTS;
            }
        }
    }
}
