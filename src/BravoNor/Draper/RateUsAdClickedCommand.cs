/*
 * Marks in local data that the player clicked a "Rate Us" Draper ad and persists it, so the flag
 * survives restarts.
 */
using BravoNor.Application;
using BravoNor.LocalDataStore;

namespace BravoNor.Draper
{
    public class RateUsAdClickedCommand : HeroesCommand
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public override void Execute()
        {
            LocalDataProvider.GetLocalData().ClickedOnRateUsDraperAd = true;
            LocalDataProvider.PersistLocalData();
        }
    }
}
