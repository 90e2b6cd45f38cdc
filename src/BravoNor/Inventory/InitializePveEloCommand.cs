/*
 * Seeds the user's PvE Elo tag from the integer property that GatsClient holds under
 * "InitialPveElo", then saves the user.
 */
using BravoNor.Engine.Data;
using BravoNor.Common;
using BravoNor.LocalDataStore;
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Inventory;
using BravoNor.Identity;

namespace BravoNor.Inventory
{
    public class InitializePveEloCommand : TimedCommand
    {
        const string INITIAL_PVE_ELO = "InitialPveElo";

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        protected override void OnExecute()
        {
            // The key is passed together with 1600 as the default value, so the tag is given a
            // number even if the property has no value.
            int pveEloStartValue = GatsClient.GetIntegerProperty(INITIAL_PVE_ELO, 1600);
            UserService.Tag(UserTag.PveElo, pveEloStartValue);
            UserService.Save();
        }
    }
}
