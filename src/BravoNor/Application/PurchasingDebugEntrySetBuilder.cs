/*
 * Registers debug menu entries under "Purchasing/" that start purchasing, reward, store and pack
 * flows, mostly by dispatching injected signals and, for the gem cheats, by editing the local
 * player inventory. AddEntries is the single entry point. It adds fixed action and toggle entries
 * first, then pack preview and pack opening entries built from the pack catalog as it stands at
 * that call. All injected properties must be set before AddEntries runs, because several entries
 * bind a signal's Dispatch as a method group right away.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Cheats;
using BravoNor.DeckRecipes;
using BravoNor.Engine.Data;
using BravoNor.GameOver;
using BravoNor.HeroReward;
using BravoNor.Inventory;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.Store;
using BravoNor.Utilities;
using ValidationAndParsing;

namespace BravoNor.Application
{
    public class PurchasingDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public CheatApproveNextDeferredPurchaseSignal CheatApproveNextDeferredPurchaseSignal { private get; set; }

        [Inject]
        public CheatDenyNextDeferredPurchaseSignal CheatDenyNextDeferredPurchaseSignal { private get; set; }

        [Inject]
        public ShowSingleCardRewardSignal ShowSingleCardRewardSignal { private get; set; }

        [Inject]
        public ShowCardRewardChoiceScreenSignal ShowCardRewardChoiceScreenSignal { private get; set; }

        [Inject]
        public HeroRewardChoiceUnlockedSignal HeroRewardChoiceUnlockedSignal { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public ForceStoreCacheInvalidationSignal ForceStoreCacheInvalidationSignal { private get; set; }

        [Inject]
        public ShowPackOpeningScreenSignal ShowPackOpeningScreenSignal { private get; set; }

        [Inject]
        public DeckRecipeProgressGenerator DeckRecipeProgressGenerator { private get; set; }

        [Inject]
        public NimbleCatalogProvider NimbleCatalogProvider { [UsedImplicitly] private get; set; }

        [Inject]
        public MarkAllUnopenedPacksAsOpenedSignal MarkAllUnopenedPacksAsOpenedSignal { private get; set; }

        [Inject]
        public ShowPackPreviewScreenSignal ShowPackPreviewScreenSignal { private get; set; }

        [Inject]
        public PackDataModel PackDataModel { private get; set; }

        [Inject]
        public PackDataConverter PackConverter { private get; set; }

        [Inject]
        public ShowMiniStoreSignal ShowMiniStoreSignal { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            // A method group such as Dispatch is bound to the signal instance when this line runs,
            // so a signal that is still null fails here rather than when the entry is clicked.
            entrySet.AddActionEntry("Purchasing/Approve Next Deferred", CheatApproveNextDeferredPurchaseSignal.Dispatch);
            entrySet.AddActionEntry("Purchasing/Deny Next Deferred", CheatDenyNextDeferredPurchaseSignal.Dispatch);
            // The toggle starts from the current DebugConfig value, and each change is written
            // straight back to it, so the flag holds whatever the menu last set.
            entrySet.AddToggleEntry("Purchasing/Force Cheats Flow",
                DebugConfig.UseCheatsPurchaseFlow, newValue =>
                {
                    DebugConfig.UseCheatsPurchaseFlow = newValue;
                });

            entrySet.AddActionEntry("Purchasing/Show Single Reward", ShowSampleSingleRewardScreen);
            entrySet.AddActionEntry("Purchasing/Show Reward Choice", ShowSampleDoubleRewardScreen);
            entrySet.AddActionEntry("Purchasing/Hero Choice", ShowSampleHeroChoiceScreen);

            // Both gem entries go through ChangeGemInventory with a fixed step of 100 in either
            // direction.
            entrySet.AddActionEntry("Purchasing/Cheat 100 Fake Gems", CheatAddFakeGems);
            entrySet.AddActionEntry("Purchasing/Cheat -100 Fake Gems", CheatSubtractFakeGems);
            entrySet.AddActionEntry("Purchasing/Invalidate Store Cache", InvalidateStoreOffersCache);
            entrySet.AddActionEntry("Purchasing/Mark All Packs Opened", MarkAllUnopenedPacksAsOpenedSignal.Dispatch);
            entrySet.AddActionEntry("Purchasing/Show Mini Store",
                () =>
                {
                    // The offer ids and the title key are fixed sample values, so the mini store
                    // opens with the same four offers on every click.
                    ShowMiniStoreSignal.Dispatch(new MiniStoreRequestConfig
                    {
                        OfferIds = new List<string>() {"Ally_Citron", "Ally_Rose", "StarterPack", "PremiumPack_After"},
                        TitleLocalizationKey = "A_LOCALIZED_STRING_KEY",
                    });
                });

            // Pack entries reflect only the catalog loaded at this moment. Packs that appear later
            // get no entry until AddEntries runs again.
            AddPackPreviewEntries(entrySet);
            AddPackOpeningEntries(entrySet);

            entrySet.AddActionEntry("Purchasing/Debug Log Nimble Catalog", NimbleCatalogProvider.DebugLogCatalog);
        }

        private void CheatAddFakeGems()
        {
            ChangeGemInventory(100);
        }

        private void CheatSubtractFakeGems()
        {
            ChangeGemInventory(-100);
        }

        private void ChangeGemInventory(int value)
        {
            // With no local inventory the change is dropped without notice. Otherwise GemsEarned
            // moves by value with no clamping in this method, so 40 gems minus 100 gives -60.
            if (PlayerInventoryHolder.HasLocalPlayerInventory())
            {
                PlayerInventory localPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
                localPlayerInventory.GemsEarned += value;
            }
        }

        private void ShowSampleSingleRewardScreen()
        {
            const int CARD_ID_WITH_SET_ID_25 = 119;
            ShowSingleCardRewardSignal.Dispatch(CARD_ID_WITH_SET_ID_25);
        }

        private void ShowSampleDoubleRewardScreen()
        {
            const int CARD_ID_WITH_SET_ID_25 = 119;
            const int CARD_ID_WITH_SET_ID_26 = 120;

            // The two sample ids are passed to the choice screen in this order.
            ShowCardRewardChoiceScreenSignal.Dispatch(new List<int> {CARD_ID_WITH_SET_ID_25, CARD_ID_WITH_SET_ID_26});
        }

        private void ShowSampleHeroChoiceScreen()
        {
            const string ID_1 = "Sunflower";
            const string ID_2 = "Spudow";
            var heroes = new List<string> {ID_1, ID_2};
            HeroRewardChoiceUnlockedSignal.Dispatch(new HeroRewardChoiceConfig {HeroIds = heroes}, string.Empty);
        }

        private void InvalidateStoreOffersCache()
        {
            ForceStoreCacheInvalidationSignal.Dispatch();
        }

        private void AddPackPreviewEntries(DebugMenuEntrySet entrySet)
        {
            // Returns without adding entries when the pack data or its catalog is not yet
            // available, so the menu simply has no preview items.
            PackDataCollection packDataCollection = this.PackDataModel.GetPackDataCollection();
            if (packDataCollection == null)
            {
                return;
            }

            PackDefinitionCatalog catalog = packDataCollection.GetCatalog();
            if (catalog == null)
            {
                return;
            }

            Dictionary<string, PackDefinition> packDefinitions = catalog.GetAllPackDefinitions();
            foreach (KeyValuePair<string, PackDefinition> keyValuePair in packDefinitions)
            {
                // packId is a new local on each pass, so each closure dispatches its own pack's
                // key and not the last one in the loop.
                string packId = keyValuePair.Key;
                PackDefinition packDefinition = keyValuePair.Value;

                // The menu label uses the definition's Name, while the dispatched value is the
                // dictionary key.
                entrySet.AddActionEntry($"Purchasing/Pack Preview/{packDefinition.Name}",
                    () => { ShowPackPreviewScreenSignal.Dispatch(new List<string> {packId}); });
            }
        }

        private void AddPackOpeningEntries(DebugMenuEntrySet entrySet)
        {
            // Uses the same null guards as AddPackPreviewEntries, so both pack menus are missing
            // together when the data isn't loaded.
            PackDataCollection packDataCollection = this.PackDataModel.GetPackDataCollection();
            if (packDataCollection == null)
            {
                return;
            }

            PackDefinitionCatalog catalog = packDataCollection.GetCatalog();
            if (catalog == null)
            {
                return;
            }

            Dictionary<string, PackDefinition> packDefinitions = catalog.GetAllPackDefinitions();
            foreach (KeyValuePair<string, PackDefinition> keyValuePair in packDefinitions)
            {
                string packId = keyValuePair.Key;
                PackDefinition packDefinition = keyValuePair.Value;

                // Each pack gets two entries, which differ only in how many copies are rolled: 1
                // or 11.
                entrySet.AddActionEntry($"Purchasing/Pack Opening (1x)/{packDefinition.Name}",
                    () => { RollForPacksAndShowScreen(packId, 1); });

                entrySet.AddActionEntry($"Purchasing/Pack Opening (11x)/{packDefinition.Name}",
                    () => { RollForPacksAndShowScreen(packId, 11); });
            }
        }

        private void RollForPacksAndShowScreen(string packId, int packCount)
        {
            // Repeats packId packCount times, so ("x", 3) gives ["x", "x", "x"]. That list is the
            // input GenerateUnopenedBoosterPacks takes.
            var ids = new List<string>();
            for (var i = 0; i < packCount; i++)
            {
                ids.Add(packId);
            }

            // The same generated packs feed both the reveal list and the recipe progressions, so
            // the rewards shown and the progress shown come from one roll.
            List<UnopenedBoosterPack> unopenedPacks =
                PackDataModel.GenerateUnopenedBoosterPacks(ids);
            List<PackOpeningScreenConfig.PackAndRewards> packsToRevealAndRewards =
                PackConverter.ConvertUnopenedBoosterPacks(unopenedPacks);

            var packOpeningScreenConfig = new PackOpeningScreenConfig
            {
                Packs = packsToRevealAndRewards,
                RecipeProgressions =
                    DeckRecipeProgressGenerator.GenerateProgressionsFromUnopenedBoosterPacks(unopenedPacks),
                ShowAsOverlay = true,
            };
            ShowPackOpeningScreenSignal.Dispatch(packOpeningScreenConfig);
        }
    }
}
