/*
 * Writes the first-time PvP choices into local data and persists them: mode Ranked, and a faction
 * chosen by two feature toggles. PvpSelectionPersister.LoadSelections calls it when the stored
 * mode is None.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.LocalDataStore;

namespace BravoNor.PVP
{
    public class PvpSelectionInitializer
    {
        public const PvpMode DEFAULT_PVP_MODE = PvpMode.Ranked;

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        public virtual void SetAndPersistInitialPvpSelections()
        {
            var localData = LocalDataProvider.GetLocalData();
            localData.PvpMode = DEFAULT_PVP_MODE;
            // The toggle that makes players choose a faction is checked first. When it is on, the
            // faction stays None and the zombie toggle is never read. Otherwise the faction is
            // Zombies if the zombie toggle is on, and Plants if not.
            if(ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.NewPlayersMustMakeFactionSelectionInPvP))
            {
                localData.PvpFaction = FactionType.None;
            } 
            else
            {
                var sholdInitialFactionBeZombies = ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.NewPlayersInitiallySelectZombieFactionInPvP);
                localData.PvpFaction = sholdInitialFactionBeZombies ? FactionType.Zombies : FactionType.Plants;
            }
            // A single persist call after both values are set.
            LocalDataProvider.PersistLocalData();
        }

    }
}
