/*
 * Grants a new user's starting content: two heroes are added to the local inventory through a
 * signal, each hero's unowned initial cards are requested, new-card markers are cleared, and the
 * first hero is recorded as seen before local data is saved.
 */
using System.Collections.Generic;
using BravoNor.Core.Services;
using BravoNor.Application;
using BravoNor.LocalDataStore;

namespace BravoNor.Inventory
{
    public class InitializeNewUserInventoryCommand : TimedCommand
    {
        [Inject] public AddHeroesToLocalPlayerInventorySignal AddHeroesToLocalPlayerInventorySignal { private get; set; }
        [Inject] public AddUnownedInitialCardsForHeroSignal AddUnownedInitialCardsForHeroSignal { private get; set; }
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject] public NewCardDataProvider NewCardDataProvider { private get; set; }

        protected override void OnExecute()
        {
            AddInitialInventory();
        }

        private void AddInitialInventory()
        {
            // This list sets both the heroes granted and the order their cards are requested in;
            // "Penelopea" is also written literally as the seen hero below, so changing it here
            // means changing it there too.
            var heroIds = new List<string> { "Penelopea", "CptBrainz" };
            AddHeroesToLocalPlayerInventorySignal.Dispatch(heroIds);

            for (int i = 0; i < heroIds.Count; i++)
            {
                AddUnownedInitialCardsForHeroSignal.Dispatch(heroIds[i], initialInventory =>
                {
                    // nothing to do here.
                });
            }

            // Clear any default "seen" data.
            NewCardDataProvider.ClearAll();
            
            var localData = LocalDataProvider.GetLocalData();
            localData.SeenHeroes.Add("Penelopea");
            LocalDataProvider.PersistLocalData();
        }
    }
}
