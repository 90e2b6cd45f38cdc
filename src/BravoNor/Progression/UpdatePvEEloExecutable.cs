/*
 * Updates the player's PvE Elo after a match. The opponent rating is the current node's
 * OpponentElo plus a dynamic-difficulty bonus chosen from the player's own Elo. The K factor
 * depends on ranked PvE games played since provisioning. The calculated change is scaled by the
 * node's gain multiplier, announced together with the old rating, then tagged and saved.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Common;

namespace BravoNor.Progression
{
    public class UpdatePvEEloExecutable : MatchResultExecutable
    {
        [Inject]
        public UserService UserService { private get; set; }
        
        [Inject]
        public EloCalculator EloCalculator { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public DynamicDifficultyDataService DynamicDifficultyDataService { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber Grabboid { private get; set; }

        [Inject]
        public RecordPveEloUpdateSignal RecordPveEloUpdateSignal { private get; set; }

        public void Execute(MatchResult result)
        {
            var config = Grabboid.GrabCurrentConfig();
            var playerElo = UserService.GetTagValue(UserTag.PveElo);
            var opponentElo = GetOpponentElo(playerElo, config);
            var k = DetermineKValueForUser();

            var newElo = EloCalculator.CalculatePlayerElo(playerElo, opponentElo, k, result);
            // The cast truncates toward zero: a raw gain of 20 with a multiplier of 1.5 gives 30,
            // and a raw change of -5 with 1.5 gives -7.
            var eloDiff = (int)((newElo - playerElo) * config.EloGainMultiplier);

            RecordPveEloUpdateSignal.Dispatch(new EloChangePayload(playerElo, eloDiff));

            // The difference, not newElo, is passed to Tag, the same way the progress tracker
            // adjusts its counters by deltas.
            UserService.Tag(UserTag.PveElo, eloDiff);
            UserService.Save();
        }

        private int GetOpponentElo(int currentElo, Core.Data.NodeConfig config)
        {
            var dynamicEloAiBonus = DynamicDifficultyDataService.GetDifficultyConfig(currentElo);
            var adjustedAiElo = config.OpponentElo + dynamicEloAiBonus.AiEloBonus;

            return adjustedAiElo;
        }

        private int DetermineKValueForUser()
        {
            var gamesWon = UserService.GetTagValue(UserTag.PvERankedWin);
            var gamesLost = UserService.GetTagValue(UserTag.PvERankedLoss);
            var gamesPlayed = gamesWon + gamesLost;
            var gemLoginsDuringProvisioning = UserService.GetTagValue(UserTag.GemLoginDuringPveEloProvisioning);
            var startingPveEloProvisionGames = UserService.GetTagValue(UserTag.DeterminedGamesAgo);

            // Example: 30 wins, 20 losses, 5 games at the start of provisioning and no gem logins
            // give 45.
            var gamesPlayedSincePveEloProvisioning = gamesPlayed - startingPveEloProvisionGames - gemLoginsDuringProvisioning;

            var initialEloPvEKValue = GatsClient.GetIntegerProperty("InitialEloKValue", 150);
            var certainEloPVEKValue = GatsClient.GetIntegerProperty("CertainEloKValue", 70);
            var provisionLength = GatsClient.GetIntegerProperty("PvEProvisionPeriodLength", 43);

            // This is true once the count exceeds the period length, and true selects the certain
            // K. With the fallback values, 45 > 43 gives 70, while 43 or fewer gives 150.
            var isInProvisioning = gamesPlayedSincePveEloProvisioning > provisionLength;

            return isInProvisioning ? certainEloPVEKValue : initialEloPvEKValue;
        }
    }
}
