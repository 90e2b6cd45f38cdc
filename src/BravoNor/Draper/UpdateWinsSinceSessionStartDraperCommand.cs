/*
 * Increments the plant or zombie per-session win counter, depending on which side the local player
 * played. It skips the increment when the current progression node already has two or more
 * recorded PvE wins, and it persists the local data in every case.
 * InitializeWinsSinceSessionStartDraperCommand zeroes these counters.
 */
namespace BravoNor.Draper
{
    using Game;
    using LocalDataStore;
    using strange.extensions.injector.api;
    using Core.Utilities;
    using Application;
    using Progression;

    public class UpdateWinsSinceSessionStartDraperCommand : HeroesCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        public override void Execute()
        {
            Engine.Data.LocalData localData = LocalDataProvider.GetLocalData();
            // Node win counts of 0 or 1 lead to an increment; a count of 2 or more leaves both
            // counters unchanged.
            if (!HasBeatenTheCurrentNodeBefore())
            {
                if (DidPlayAsPlants)
                {
                    localData.PlantWinsSinceSessionStart++;
                }
                else
                {
                    localData.ZombieWinsSinceSessionStart++;
                }
            }
            // This runs whether or not a counter changed, so the local data is written on every
            // execution.
            LocalDataProvider.PersistLocalData();
        }

        private bool DidPlayAsPlants
        {
            get
            {
                return GameModel.IsLocalPlayerPlants();
            }
        }

        private bool HasBeatenTheCurrentNodeBefore()
        {
            var node = GameConfig.ProgressionNode;
            var wins = PvEProgressTracker.GetWins(node.ProgressionId, node.NodeIndex);
            // Reads GameConfig.ProgressionNode without a null check, so this step needs a node to
            // be set.
            return wins >= 2;
        }
    }
}
