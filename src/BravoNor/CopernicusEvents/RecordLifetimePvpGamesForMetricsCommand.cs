/*
 * Copies the loaded user's LifetimePvpGames tag value into the shared PvP gameplay event data,
 * overwriting any earlier value. The tag is read when the command executes, so a count that
 * changes later appears only after the command runs again.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordLifetimePvpGamesForMetricsCommand : HeroesCommand
    {
        public RecordLifetimePvpGamesForMetricsCommand() { }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }
        
        public override void Execute()
        {
            CopernicusGameplayEventDataHolder.PvpGameplayEventData.LifetimePvpGames = UserService.GetTagValue(UserTag.LifetimePvpGames);
        }
    }
}
