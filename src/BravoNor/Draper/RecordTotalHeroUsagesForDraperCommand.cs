/*
 * Tags the user with a TotalHeroUsages entry for the selected hero id. This command does not call
 * UserService.Save itself.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;

namespace BravoNor.Draper
{
    public class RecordTotalHeroUsagesForDraperCommand : HeroesCommand
    {
        [Inject]
        public UserService UserService { private get; set; }
        [Inject]
        public GameConfig GameConfig { private get; set; }

        public override void Execute()
        {
            string heroId = GameConfig.PlayerSelectionData.HeroId;

            UserService.Tag(DynamicTagType.TotalHeroUsages, heroId);
        }
    }
}
