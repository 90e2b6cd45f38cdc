using BravoNor.DeckRecipes;
using BravoNor.LandingScreen;
using BravoNor.PackOpening;
using BravoNor.SettingsScreen;
using BravoNor.UI;
using BravoNor.UI.FancyDeckSelector;
using UnityEngine;

namespace BravoNor.Launcher
{
    // The start screens' prefabs: the landing screen with its top and lower HUDs and build version,
    // the settings screen, the pack opening screen, the deck selector and the recipe info screen.
    public static partial class Prefabs
    {
        // The settings prefab that the top HUD's settings button loads.
        public const string SettingsScreenPath = "Prefabs/UI/SettingsScreen";

        // The summary screen prefab that the pack opening screen instantiates once its packs are shown.
        private const string PackOpeningSummaryScreenPath = "Prefabs/UI/PackOpeningSummaryScreen";

        static partial void DeclareStartScreens()
        {
            // The top HUD, with the settings button that opens the settings prefab, and the gem
            // counter that collected gems fly to, a part of the UI.
            EngineLoop.PrefabContents["Prefabs/UI/TopHUD"] = prefab =>
            {
                var hud = prefab.AddComponent<HudView>();
                hud.SettingsButton = Child<ShowSettingsButtonView>(prefab, "SettingsButton");
                hud.SettingsButton.PrefabLocation = SettingsScreenPath;
                hud.GemCounterView = UiPart<BravoNor.Common.GemCounterView>(prefab, "GemCounter");
            };
            // The landing screen: the two HQs with their overlays, the arena (its animator beside
            // it) and the almanac counter; below it the lower HUD and the build version.
            EngineLoop.PrefabContents[LandingScreenPrefabListLoadableScreen.LANDING_SCREEN_PREFAB_PATH] = prefab =>
            {
                Child<LandingScreenPlantHqView>(prefab, "PlantHq");
                Child<LandingScreenHqOverlay>(prefab, "PlantHqOverlay").Faction = BravoNor.Engine.FactionType.Plants;
                Child<LandingScreenZombiesHqView>(prefab, "ZombieHq");
                Child<LandingScreenHqOverlay>(prefab, "ZombieHqOverlay").Faction = BravoNor.Engine.FactionType.Zombies;
                Child<LandingScreenArenaView>(prefab, "Arena").gameObject.AddComponent<Animator>();
                Child<AlmanacCounterView>(prefab, "AlmanacCounter");
            };
            EngineLoop.PrefabContents[LandingScreenPrefabListLoadableScreen.LANDING_SCREEN_LOWER_HUD_PREFAB_PATH] = prefab => prefab.AddComponent<BottomHudView>();
            EngineLoop.PrefabContents[LandingScreenPrefabListLoadableScreen.LANDING_SCREEN_BUILD_VERSION_PREFAB_PATH] = prefab => prefab.AddComponent<BuildView>();
            EngineLoop.PrefabContents[SettingsScreenPath] = prefab => prefab.AddComponent<SettingsScreenView>();
            EngineLoop.PrefabContents["Prefabs/UI/RecipeInfoScreen"] = HoldRecipeInfoScreen;
            EngineLoop.PrefabContents["Prefabs/UI/FancyDeckSelectorScreen"] = HoldDeckSelectorScreen;
            // The pack opening screen, and the summary screen it instantiates, whose panel is the pack opening's own.
            EngineLoop.PrefabContents[PackOpeningSummaryScreenPath] = HoldPackOpeningSummaryScreen;
            EngineLoop.PrefabContents["Prefabs/UI/PackOpeningFatStacksScreen"] = prefab =>
                prefab.AddComponent<PackOpeningFatStacksScreenView>().PackOpeningSummaryScreenPrefab =
                    Resources.Load<GameObject>(PackOpeningSummaryScreenPath).GetComponent<PackOpeningSummaryScreenView>();
        }

        // The rarities' keys, in the order of the summary's rarity groups (common, the four gold
        // rarities, event).
        private static readonly string[] RarityLocKeys = { "RARITY_SILVER", "RARITY_R1", "RARITY_R2", "RARITY_R3", "RARITY_R4", "RARITY_EVENT" };

        // The pack opening summary: its view with its presentation for each rarity, and its panel
        // with the columns its cards lie in, a group of cards for each rarity, and the parts it
        // makes its rows of (the recipes' group with the deck widgets' assets).
        private static void HoldPackOpeningSummaryScreen(GameObject prefab)
        {
            var summary = prefab.AddComponent<PackOpeningSummaryScreenView>();
            summary.PresentationConfig = prefab.AddComponent<PackOpeningSummaryPresentationConfig>();
            var panel = UiPart<PackOpeningSummaryPanelView>(prefab, "Panel");
            panel.Columns = 4;
            panel.HeaderPrefab = UiPart<CardCollectionHeaderWithIntroView>(prefab, "Header");
            summary.CardFramePrefab = UiPart<CollectionCardFrameView>(prefab, "CardFrame");
            panel.CardHolderOverridePrefab = UiPart<PackOpeningSummaryCardHolderView>(prefab, "CardHolder");
            panel.ContinueButtonHolder = UiPart<RectTransform>(prefab, "ContinueButton").gameObject;
            panel.HeroGroupPrefab = UiPart<CardCollectionHeroGroupView>(prefab, "HeroGroup");
            panel.HeroShardGroupPrefab = UiPart<CardCollectionHeroShardGroupView>(prefab, "HeroShardGroup");
            panel.HeroShardGroupPrefab.GetComponent<FancyPanelView>().Columns = 3;
            panel.DeckRecipeGroupPrefab = UiPart<CardCollectionDeckRecipeGroupView>(prefab, "DeckRecipeGroup");
            panel.DeckRecipeGroupPrefab.GetComponent<FancyPanelView>().Columns = 1;
            panel.DeckRecipeGroupPrefab.DeckWidgetAssets = DeckWidgetAssets();
            foreach (string key in RarityLocKeys)
            {
                panel.RarityConfigs.Add(new PackOpeningSummaryPanelRarityConfig { HeaderLocKey = key });
                summary.PresentationConfig.RarityPresentationConfigs.Add(new PackOpeningRarityPresentationConfig());
            }
            summary.CardScreenPanelManager = panel;
        }

        // The recipe info screen: its view, with the columns the recipe's cards lie in and the
        // recipe widget's assets (their styles blank).
        private static void HoldRecipeInfoScreen(GameObject prefab)
        {
            var view = prefab.AddComponent<DeckRecipeInfoScreenView>();
            view.CardColumns = 4;
            view.FancyDeckWidgetAssets = DeckWidgetAssets();
        }

        // The deck selector screen: its view, with the selector it attaches (its columns of deck
        // widgets and the parts it makes them of) and the deck widgets' assets.
        private static void HoldDeckSelectorScreen(GameObject prefab)
        {
            var view = prefab.AddComponent<FancyDeckSelectorScreenView>();
            view.DeckSelectorPrefab = UiPart<FancyDeckSelectorView>(prefab, "DeckSelector");
            view.DeckSelectorPrefab.DeckWidgetColumns = 2;
            view.DeckSelectorPrefab.DeckWidgetPrefab = UiPart<FancyDeckWidgetView>(prefab, "DeckWidget");
            view.DeckSelectorPrefab.HeaderPrefab = UiPart<FancyDeckSelectorHeaderView>(prefab, "Header");
            view.DeckWidgetAssets = DeckWidgetAssets();
        }

        // The deck widgets' assets, as the HQ's deck selection panel holds them: the styles asset
        // (blank), the keys of the invalid-deck texts and of the new-deck button's name, and a
        // default deck entry for each hero.
        private static FancyDeckWidgetAssets DeckWidgetAssets()
        {
            var assets = ScriptableObject.CreateInstance<FancyDeckWidgetAssets>();
            assets.Styles = ScriptableObject.CreateInstance<FancyDeckWidgetStyles>();
            assets.Styles.CreateNewDeckButtonStyle.DeckNameString = "DECK_SELECT_CREATE_NEW_DECK";
            assets.TooFewCardsLocKey = "DECK_SELECT_TOO_FEW_CARDS";
            assets.TooManyCardsLocKey = "DECK_SELECT_TOO_MANY_CARDS";
            foreach (string heroId in DeckHeroIds)
                assets.DefaultDeckSprites.Add(new HeroAndDeckSprite { HeroId = heroId });
            return assets;
        }
    }
}
