/*
 * Runs the PvP selection persister against an in-memory local data store and a toggle lookup set
 * by fields, so each test can flip toggles, then read back the model, the stored faction and the
 * save count. The same store goes to both the persister and its initializer, so whatever the
 * first-time choice writes is what later loads read. xUnit builds a new class instance for each
 * test, so the store, toggles and model start fresh every time.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using Xunit;

namespace BravoNor.Tests.Battle.Client
{
    // Pressing Play in PvP the first time sets ranked mode and a faction from the feature toggles
    // and stores them; later loads read what was stored, and a reset starts over.
    public class PvpSelectionTests
    {
        /// <summary>
        /// Keeps one LocalData in memory; a reset swaps in a new LocalData, dropping earlier
        /// choices, and counts as a persist.
        /// </summary>
        private class MemoryLocalData : LocalDataProvider
        {
            public LocalData Data = new LocalData();
            /// <summary>
            /// Raised by both PersistLocalData and ResetAndPersistLocalData, so tests can assert
            /// how many writes reached the store.
            /// </summary>
            public int Persisted;
            public LocalData GetLocalData() { return Data; }
            public void PersistLocalData() { Persisted++; }
            public void ResetAndPersistLocalData() { Data = new LocalData(); Persisted++; }
        }

        private class Toggles : ThrottleLookup
        {
            public bool MustChooseFaction;
            public bool StartAsZombies;
            /// <summary>
            /// Only the two PvP faction toggles read their fields; every other key reads as off.
            /// </summary>
            public override bool IsThrottleEnabled(GatsFeatureToggleKeys key)
            {
                if (key == GatsFeatureToggleKeys.NewPlayersMustMakeFactionSelectionInPvP) return MustChooseFaction;
                if (key == GatsFeatureToggleKeys.NewPlayersInitiallySelectZombieFactionInPvP) return StartAsZombies;
                return false;
            }
        }

        private readonly MemoryLocalData LocalData = new MemoryLocalData();
        private readonly Toggles Throttles = new Toggles();
        private readonly PvpModel Model = new PvpModel();
        private readonly GameConfig Config = new GameConfig();
        private readonly PvpSelectionPersister Persister;

        public PvpSelectionTests()
        {
            // The initializer shares LocalData with the persister, so the first-time choice and
            // later loads see the same store.
            Persister = new PvpSelectionPersister
            {
                PvpModel = Model,
                Config = Config,
                LocalDataProvider = LocalData,
                PvpSelectionInitializer = new PvpSelectionInitializer { LocalDataProvider = LocalData, ThrottleLookup = Throttles }
            };
        }

        [Fact]
        public void TheFirstLoadChoosesRankedAndTheToggledFactionAndStoresThem()
        {
            // With only the zombie toggle on, the first load is expected to pick Zombies, select
            // Ranked and write the choice out in exactly one persist.
            Throttles.StartAsZombies = true;

            Persister.LoadSelections();

            Assert.Equal(PvpMode.Ranked, Model.Mode);
            Assert.Equal(FactionType.Zombies, Persister.GetFaction());
            Assert.Equal(FactionType.Zombies, LocalData.Data.PvpFaction);
            Assert.Equal(1, LocalData.Persisted);
            Assert.True(Persister.HasSelectedFaction());
        }

        [Fact]
        public void ANewPlayerWhoMustChooseHasNoFactionUntilOneIsSavedAndLoadedAgain()
        {
            // Forcing a choice leaves the first load with no faction.
            Throttles.MustChooseFaction = true;
            Persister.LoadSelections();
            Assert.False(Persister.HasSelectedFaction());

            Persister.PersistFaction("Plants");
            Persister.SaveSelections();
            // Clearing the config faction means the second load can only get Plants back from the
            // stored data.
            Config.PlayerSelectionData.Faction = FactionType.None;
            Persister.LoadSelections();

            Assert.Equal(FactionType.Plants, Persister.GetFaction());
            // Two persists in all are expected across the first load, the save and the second
            // load.
            Assert.Equal(2, LocalData.Persisted);
        }

        [Fact]
        public void AResetRunsTheFirstTimeChoiceAgain()
        {
            Persister.LoadSelections();
            Persister.ResetSelections();
            // The toggle is set only after the reset, so a Zombies result shows the first-time
            // choice ran again and read the toggle anew.
            Throttles.StartAsZombies = true;

            Persister.LoadSelections();

            Assert.Equal(PvpMode.Ranked, Model.Mode);
            Assert.Equal(FactionType.Zombies, Persister.GetFaction());
        }
    }
}
