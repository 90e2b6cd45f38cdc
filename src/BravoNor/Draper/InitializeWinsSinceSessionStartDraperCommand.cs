/*
 * Zeroes both per-session win counters, plant and zombie, on the local data and then persists it;
 * UpdateWinsSinceSessionStartDraperCommand increments these same two fields afterwards.
 */
namespace BravoNor.Draper
{
    using LocalDataStore;
    using strange.extensions.injector.api;
    using Application;

    public class InitializeWinsSinceSessionStartDraperCommand : HeroesCommand
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public override void Execute()
        {
            Engine.Data.LocalData localData = LocalDataProvider.GetLocalData();
            localData.PlantWinsSinceSessionStart = 0;
            localData.ZombieWinsSinceSessionStart = 0;
            LocalDataProvider.PersistLocalData();
        }
    }
}
