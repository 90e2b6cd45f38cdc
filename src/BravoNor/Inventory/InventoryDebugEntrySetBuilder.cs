/*
 * Builds the inventory section of the debug menu: hero unlock and level cheats, card grant and
 * removal actions, new-card marker tools, crafting nodes and currency entries. AddEntries calls
 * the five section builders in a fixed order, and each one registers entries under slash-separated
 * paths such as "Persistence/..." or "Crafting/...". Most actions only dispatch injected signals,
 * so the bound inventory commands make the change; marker actions instead edit NewCardDataProvider
 * directly and then call PersistLocalData. Labels given as LabelProvider or ValueProvider
 * callbacks read the inventory when evaluated, while plain string labels are fixed when the menu
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BravoNor.Core.Services;
using BravoNor.Engine.Utilities;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Crafting;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Decks;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.HeroLevel;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;

namespace BravoNor.Inventory
{
    public class InventoryDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public HeroDataService HeroDataService { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public NewCardDataProvider NewCardDataProvider { private get; set; }
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public ISyncCoordinator SyncCoordinator { private get; set; }
        [Inject] public CheatsModel CheatsModel { private get; set; }
        [Inject] public AddCardsToLocalPlayerInventorySignal AddCardsToLocalPlayerInventorySignal { private get; set; }
        [Inject] public AddHeroesToLocalPlayerInventorySignal AddHeroesToLocalPlayerInventorySignal { private get; set; }
        /// <summary>
        /// Injected under the EnglishCheatsOnly name, so card entry paths and the crafting nodes
        /// use this mapper's translations.
        /// </summary>
        [Inject( LocalizationMapperType.EnglishCheatsOnly )] public LocalizationMapper EnglishLocalizationMapper { private get; set; }
        [Inject] public CraftCardSignal CraftCardSignal { private get; set; }
        [Inject] public AddCurrencyToInventorySignal AddCurrencyToInventorySignal { private get; set; }
        [Inject] public ThrottleLookup ThrottleLookup { private get; set; }
        [Inject] public CurrenciesConfigurationDataService CurrenciesConfigurationDataService { private get; set; }
        [Inject] public HeroLevelCostsCalculator HeroLevelCostsCalculator { private get; set; }
        [Inject] public LevelUpHeroSignal LevelUpHeroSignal { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// The call order sets the order in which sections are added to entrySet; AddHeroEntries
        /// may add nothing at all.
        /// </summary>
        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            AddHeroEntries(entrySet);
            AddCardEntries(entrySet);
            AddNewCardTrackingEntries(entrySet);
            AddCraftingEntries(entrySet);
            AddCurrencyEntries(entrySet);
        }

        /// <summary>
        /// Returns the event's value as text, or an empty string when the Events map is null or has
        /// no eventId key, so a missing key never raises an exception.
        /// </summary>
        private string SafeGetEventFromInventory(string eventId)
        {
            var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            if (localInventory.Events != null && localInventory.Events.ContainsKey(eventId))
            {
                return localInventory.Events[eventId].ToString();
            }

            return string.Empty;
        }

        private void AddHeroEntries(DebugMenuEntrySet entrySet)
        {
            // When CheatsModel reports asset loading as unavailable, no hero entry is added,
            // including the unlock-all action.
            if (!CheatsModel.IsAssetLoadingAvailable())
            {
                return;
            }

            // The id list is fetched when the action runs, not when the menu is built.
            entrySet.AddActionEntry("Persistence/Unlock All Heroes", () =>
            {
                AddHeroesToLocalPlayerInventorySignal.Dispatch(HeroDataService.GetAllHeroIds()); 
            });

            var allHeroes = HeroDataService.GetAllHeroIds();
            // The throttle is read once here, so whether level-up nodes exist follows its state at
            // build time.
            var heroLevelsEnabled = ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels);
            
            for (var i = 0; i < allHeroes.Count; i++)
            {
                var heroId = allHeroes[i];
                AddUnlockSpecificHeroCheat(entrySet, heroId);
                if (heroLevelsEnabled)
                {
                    AddLevelUpHeroCheat(entrySet, heroId);
                }
            }
        }

        private void AddUnlockSpecificHeroCheat(DebugMenuEntrySet entrySet, string heroId)
        {
            // The label callback checks ownership against the live Heroes list and renders the
            // hero id on one line with "[owned]" in green or "[unowned]" in red below it, using
            // rich-text color tags.
            entrySet.AddActionEntry(
                $"Persistence/Unlock Specific Hero/{heroId}",
                new LabelProvider(() =>
                {
                    var wasOwned = PlayerInventoryUtility.HasHero(heroId, PlayerInventoryHolder.GetLocalPlayerInventory().Heroes);
                    var colorHex = ColorUtils.ColorToHex(wasOwned ? UguiDebugMenuStyle.ColorGreen : UguiDebugMenuStyle.ColorRed);
                    return $"{heroId}\n[<color={colorHex}>{(wasOwned ? "owned" : "unowned")}</color>]";
                }),
                () => AddHeroesToLocalPlayerInventorySignal.Dispatch(new List<string> { heroId}));
        }

        private void AddLevelUpHeroCheat(DebugMenuEntrySet entrySet, string heroId)
        {
            var node = new HeroLevelDebugEntryNode(PlayerInventoryHolder,
                HeroLevelCostsCalculator,
                CurrenciesConfigurationDataService,
                LevelUpHeroSignal,
                heroId,
                HeroDataService.GetHero(heroId));
            // Set so the node's label is refreshed rather than kept from its first display.
            node.AlwaysRefreshLabel = true;
            entrySet.AddEntry($"Persistence/Hero Levels/{heroId}", node);
        }

        private void AddCardEntries(DebugMenuEntrySet entrySet)
        {
            // GetAllCards fills the list it is given.
            var allCards = new List<CardData>();
            CardDataProvider.GetAllCards(allCards);

            // Maps every usable card id to a count of 1. Dictionary.Add throws on a repeated key,
            // so this relies on GetAllCards yielding each id only once.
            var allCardIdsToAdd = new Dictionary<int, int>();
            foreach (var card in allCards)
            {
                if (!card.Usable)
                {
                    continue;
                }

                allCardIdsToAdd.Add(card.Id, 1);
            }

            // Only cards in the Silver and Gold sets go into the bulk maps; a usable card from any
            // other set is left out of them but still gets its own specific-card entries below.
            Dictionary<int, int> realCards = allCardIdsToAdd
                .Where(pair => CardDataProvider.GetCardData(pair.Key).Set == "Silver" ||
                               CardDataProvider.GetCardData(pair.Key).Set == "Gold")
                .ToDictionary(pair => pair.Key, pair => pair.Value);

            // Uses the same filter as realCards, but dispatches a count of 4 for every card.
            Dictionary<int, int> realCards4X = allCardIdsToAdd
                .Where(pair => CardDataProvider.GetCardData(pair.Key).Set == "Silver" ||
                               CardDataProvider.GetCardData(pair.Key).Set == "Gold")
                .ToDictionary(pair => pair.Key, pair => 4);

            Dictionary<int, int> silverCards = allCardIdsToAdd
                .Where(pair => CardDataProvider.GetCardData(pair.Key).Set == "Silver")
                .ToDictionary(pair => pair.Key, pair => pair.Value);
            Dictionary<int, int> goldCards = allCardIdsToAdd
                .Where(pair => CardDataProvider.GetCardData(pair.Key).Set == "Gold")
                .ToDictionary(pair => pair.Key, pair => pair.Value);

            entrySet.AddActionEntry("Persistence/Unlock All Cards",
                () => AddCardsToLocalPlayerInventorySignal.Dispatch(realCards));
            entrySet.AddActionEntry("Persistence/Unlock 4x All Cards",
                () => AddCardsToLocalPlayerInventorySignal.Dispatch(realCards4X));
            entrySet.AddActionEntry("Persistence/Unlock Silver Cards",
                () => AddCardsToLocalPlayerInventorySignal.Dispatch(silverCards));
            entrySet.AddActionEntry("Persistence/Unlock Gold Cards",
                () => AddCardsToLocalPlayerInventorySignal.Dispatch(goldCards));
            // Locking reuses the add signal and passes -1 for each card id instead of using a
            // separate remove signal.
            entrySet.AddActionEntry("Persistence/Lock Silver Cards",
                () => AddCardsToLocalPlayerInventorySignal.Dispatch(silverCards.ToDictionary(x => x.Key, x => -1)));
            entrySet.AddActionEntry("Persistence/Lock Gold Cards",
                () => AddCardsToLocalPlayerInventorySignal.Dispatch(goldCards.ToDictionary(x => x.Key, x => -1)));
            entrySet.AddActionEntry("Legacy/Add 10x Legacy Zombie Card",
                () => AddCardsToLocalPlayerInventorySignal.Dispatch(new Dictionary<int, int> { { 50, 10 } }));
            
            // Adds two entries per usable card, one dispatching +1 and one dispatching -1, each
            // named by the English translation of the card's prefab name.
            foreach (var pair in allCardIdsToAdd)
            {
                var prefabName = CardDataProvider.GetCardData(pair.Key).PrefabName;
                var localizedCardName = EnglishLocalizationMapper.TranslateString(CardTextConstants.GetName(prefabName));
                // Copied into a local so that each closure holds its own card id.
                var lambdaCardId = pair.Key;

                entrySet.AddActionEntry($"Persistence/Unlock Specific Card/{localizedCardName}", () =>
                    AddCardsToLocalPlayerInventorySignal.Dispatch(new Dictionary<int, int> { { lambdaCardId, 1 } }));
                entrySet.AddActionEntry($"Persistence/Lock Specific Card/{localizedCardName}", () =>
                    AddCardsToLocalPlayerInventorySignal.Dispatch(new Dictionary<int, int> { { lambdaCardId, -1 } }));
            }
        }

        private void AddNewCardTrackingEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry("Persistence/New Card Markers/All Cards Brand New", () =>
            {
                // Because the tracker is cleared first, the inventory is the only source of
                // markers afterwards: each owned card gets a record with true as the second
                // argument and its owned count as the third.
                NewCardDataProvider.ClearAll();
                var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
                foreach (var cardIdAndCount in localInventory.Cards)
                {
                    NewCardDataProvider.AddNewCardRecord(cardIdAndCount.Key, true, cardIdAndCount.Value);
                }

                LocalDataProvider.PersistLocalData();
            }
            );

            // Same as the brand-new action, except that false is passed.
            entrySet.AddActionEntry("Persistence/New Card Markers/All Cards New Copy", () =>
            {
                NewCardDataProvider.ClearAll();
                var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
                foreach (var cardIdAndCount in localInventory.Cards)
                {
                    NewCardDataProvider.AddNewCardRecord(cardIdAndCount.Key, false, cardIdAndCount.Value);
                }

                LocalDataProvider.PersistLocalData();
            }
            );

            // Unlike the two actions above, this one does not clear existing markers; it adds a
            // record with false and a count of 1 for every card whose Set is "Token", whether
            // owned or not.
            entrySet.AddActionEntry("Persistence/New Card Markers/Add New Marker To Tokens", () =>
                {
                    var allCards = new List<CardData>();
                    CardDataProvider.GetAllCards(allCards);

                    foreach (var card in allCards)
                    {
                        if (card.Set != "Token")
                        {
                            continue;
                        }
                        
                        NewCardDataProvider.AddNewCardRecord(card.Id, false, 1);
                    }

                    LocalDataProvider.PersistLocalData();
                }
            );

            entrySet.AddActionEntry("Persistence/New Card Markers/Clear All", () =>
                {
                    NewCardDataProvider.ClearAll();
                    LocalDataProvider.PersistLocalData();
                }
            );

            entrySet.AddActionEntry("Persistence/New Card Markers/Log Current Values", () =>
                {
                    // Reads the tracker straight from local data rather than through
                    // NewCardDataProvider, and logs each section key along with the IsBrandNew and
                    // NewCopies values of its records.
                    var newCardTracker = LocalDataProvider.GetLocalData().NewCardTracker;
                    var logBuilder = new StringBuilder();
                    logBuilder.AppendLine("New Card Marker settings:");

                    foreach (var section in newCardTracker.NewCardRecords)
                    {
                        logBuilder.AppendLine(" - Section: " + section.Key);
                        // A key starting with "deck_" names a deck: for "deck_abc" the id passed
                        // to FindDeckById is "abc", and a deck that is not found prints
                        // "#INVALID#".
                        var isDeckKey = section.Key.Substring(0, "deck_".Length).Equals("deck_");
                        if (isDeckKey)
                        {
                            var deckName = section.Key.Substring("deck_".Length);
                            var deck = PlayerDeckProvider.FindDeckById(deckName);
                            logBuilder.AppendLine("   {deck: " + (deck != null ? deck.Name : "#INVALID#") + "}");
                        }

                        // A null section still gets its header line but no card lines.
                        if (section.Value == null) continue;

                        foreach (var card in section.Value)
                        {
                            logBuilder.AppendLine($"   - cardId: {card.Key}  brandNew: {card.Value.IsBrandNew}  copies: {card.Value.NewCopies}");
                        }
                    }

                    ChannelLogger.LogDebug("INV", logBuilder.ToString());
                }
            );
        }

        private void AddCraftingEntries(DebugMenuEntrySet entrySet)
        {
            // The Sparks label is a callback with AlwaysRefreshLabel set, so the balance shown
            // follows the inventory after crafting.
            var balanceInfoNode = entrySet.AddInfoEntry("Crafting/Sparks Balance", new LabelProvider(() =>
            {
                var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
                return $"Sparks Balance: {localInventory.Sparks}";
            }));
            balanceInfoNode.AlwaysRefreshLabel = true;

            // Both crafting nodes receive the same holder, card provider, English mapper and
            // CraftCardSignal.
            var sellCardNode = new CraftingSellCardDebugEntryNode(PlayerInventoryHolder,
                CardDataProvider,
                EnglishLocalizationMapper,
                CraftCardSignal);
            entrySet.AddEntry("Crafting/Sell A Card", sellCardNode);

            var buyCardNode = new CraftingBuyCardDebugEntryNode(PlayerInventoryHolder,
                CardDataProvider,
                EnglishLocalizationMapper,
                CraftCardSignal);
            entrySet.AddEntry("Crafting/Buy A Card", buyCardNode);
        }

        private void AddCurrencyEntries(DebugMenuEntrySet entrySet)
        {
            var currenciesConfiguration = CurrenciesConfigurationDataService.GetCurrenciesConfiguration();

            // A currency already held whose configuration forbids client updates gets a read-only
            // line; a forbidden currency that the inventory lacks gets no line.
            foreach (var currencyEntry in PlayerInventoryHolder.GetLocalPlayerInventory().Currencies)
            {
                if (!CurrencyUtilities.AllowsClientUpdates(currencyEntry.Key, currenciesConfiguration))
                {
                    CreateServerAuthoritativeCurrencyEntry(entrySet, currencyEntry.Key, currencyEntry.Value);
                }
            }

            // Holds every value of the Currency enum; the loop keeps only the values that allow
            // client updates, and each one gets an editable entry whether or not the inventory
            // holds it.
            var clientAuthoritativeCurrencies = (Currency[]) Enum.GetValues(typeof(Currency));
            foreach (var currency in clientAuthoritativeCurrencies)
            {
                if (!CurrencyUtilities.AllowsClientUpdates(currency, currenciesConfiguration))
                    continue;
                CreateClientAuthoritativeCurrencyEntry(entrySet, currency);
            }
        }

        private void CreateServerAuthoritativeCurrencyEntry(DebugMenuEntrySet entrySet, string currency, int balance)
        {
            // The balance is baked into the path string when the menu is built, so this line does
            // not change when the balance does.
            entrySet.AddInfoEntry($"Persistence/Currency/{currency}: {balance}");
        }

        private void CreateClientAuthoritativeCurrencyEntry(DebugMenuEntrySet entrySet, Currency currency)
        {
            // The value provider reads the live balance, and an edit is sent as a delta: for
            // example, a balance of 100 set to 250 dispatches +150, and 250 set to 100 dispatches
            // -150.
            entrySet.AddValueEntry(
                $"Persistence/Currency Test/{currency}",
                new ValueProvider(() => GetCurrencyBalance(currency)),
                (newBalance) =>
                {
                    var balanceChange = newBalance - GetCurrencyBalance(currency);
                    AddCurrencyToInventorySignal.Dispatch(currency, balanceChange);
                    // The immediate sync of all player data is requested and started only after
                    // the dispatch, so it follows the currency change.
                    SyncCoordinator.RequestSyncLevel(SyncDataType.AllPlayerData, SyncLevelRequired.SyncNow, null);
                    SyncCoordinator.SyncData();
                });
        }

        /// <summary>
        /// Shared by the value provider and the edit handler, so both read the balance the same way
        /// from the local inventory's Currencies.
        /// </summary>
        private int GetCurrencyBalance(Currency currency)
        {
            return CurrencyUtilities.GetCurrentCurrencyBalance(currency,
                PlayerInventoryHolder.GetLocalPlayerInventory().Currencies);
        }
    }
}
