/*
 * Records a win in the consecutive-streak tracker chosen by the factory. For matches that are not
 * PvP, it also increments the faction-specific PvE win tag, plant or zombie by the local player's
 * side, and saves the user data. PvP wins only update the streak.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;

namespace BravoNor.Draper
{
    public class RecordWinForDraperCommand : HeroesCommand
    {
        [Inject]
        public UserService UserService { private get; set; }
        [Inject]
        public GameModel GameModel { private get; set; }
        [Inject]
        public ConsecutiveWinLossUpdaterFactory ConsecutiveWinLossUpdaterFactory { private get; set; }
        [Inject]
        public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            ConsecutiveWinLossUpdaterInterface consecutiveWinLossUpdater = ConsecutiveWinLossUpdaterFactory.CreateConsecutiveWinLossUpdater();
            consecutiveWinLossUpdater.RecordWin();

            if (!MatchType.IsPvp())
            {
                RecordTotalPvEWinsForFaction();
            }
        }

        private void RecordTotalPvEWinsForFaction()
        {
            UserTag tagType = DidPlayAsPlants ? UserTag.TotalPlantPvEWins : UserTag.TotalZombiePvEWins;

            UserService.Tag(tagType);
            UserService.Save();
        }

        private bool DidPlayAsPlants
        {
            get
            {
                return GameModel.IsLocalPlayerPlants();
            }
        }
    }
}
