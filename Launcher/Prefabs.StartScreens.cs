using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.LandingScreen;
using BravoNor.Quests;
using BravoNor.SettingsScreen;
using BravoNor.Social;
using BravoNor.Store;
using BravoNor.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Launcher
{
    // The start screens' prefabs: the landing screen with its top and lower HUDs and build version,
    // the settings screen, the pack opening screen, the deck selector and the recipe info screen.
    public static partial class Prefabs
    {
        // The settings prefab that the top HUD's settings button loads.
        public const string SettingsScreenPath = "Prefabs/UI/SettingsScreen";

        static partial void DeclareStartScreens()
        {
            EngineLoop.PrefabContents["Prefabs/UI/TopHUD"] = HoldTopHud;
            EngineLoop.PrefabContents[LandingScreenPrefabListLoadableScreen.LANDING_SCREEN_PREFAB_PATH] = HoldLandingScreen;
            EngineLoop.PrefabContents[LandingScreenPrefabListLoadableScreen.LANDING_SCREEN_LOWER_HUD_PREFAB_PATH] = HoldLowerHud;
            EngineLoop.PrefabContents[LandingScreenPrefabListLoadableScreen.LANDING_SCREEN_BUILD_VERSION_PREFAB_PATH] = prefab =>
                prefab.AddComponent<BuildView>().VersionText = Child<TextMeshProUGUI>(prefab, "VersionText");
            EngineLoop.PrefabContents[SettingsScreenPath] = HoldSettingsScreen;
        }

        // The top HUD: its widgets, and the settings button that opens the settings prefab.
        private static void HoldTopHud(GameObject prefab)
        {
            var hud = prefab.AddComponent<HudView>();
            hud.ChatIconView = Child<ChatHudIconView>(prefab, "ChatIcon");
            hud.GemCounterView = Child<GemCounterView>(prefab, "GemCounter");
            hud.QuestButtonView = Child<QuestButtonView>(prefab, "QuestButton");
            hud.FreeGemsButtonView = Child<FreeGemsButtonView>(prefab, "FreeGemsButton");
            hud.HudCollectionIconView = Child<HudCollectionIconView>(prefab, "CollectionIcon");
            Image button = Child<Image>(prefab, "SettingsButton");
            hud.SettingsButton = button.gameObject.AddComponent<ShowSettingsButtonView>();
            hud.SettingsButton.PrefabLocation = SettingsScreenPath;
        }

        private static void HoldLandingScreen(GameObject prefab)
        {
            var plantHq = Child<LandingScreenPlantHqView>(prefab, "PlantHq");
            plantHq.Button = plantHq.gameObject;
            plantHq.Animator = plantHq.gameObject.AddComponent<Animator>();
            plantHq.UnlockPoofObject = Child<Transform>(plantHq.gameObject, "UnlockPoof").gameObject;
            plantHq.PlantHqImageSpriteRenderer = Child<SpriteRenderer>(plantHq.gameObject, "Image");
            var zombieHq = Child<LandingScreenZombiesHqView>(prefab, "ZombieHq");
            zombieHq.Button = zombieHq.gameObject;
            zombieHq.Animator = zombieHq.gameObject.AddComponent<Animator>();
            zombieHq.UnlockText = Child<TextMeshPro>(zombieHq.gameObject, "UnlockText");
            zombieHq.UnlockPoofObject = Child<Transform>(zombieHq.gameObject, "UnlockPoof").gameObject;
            var arena = Child<LandingScreenArenaView>(prefab, "Arena");
            arena.gameObject.AddComponent<Animator>();
            arena.UnlockText = Child<TextMeshProUGUI>(arena.gameObject, "UnlockText");
            Child<AlmanacCounterView>(prefab, "AlmanacCounter").Text = Child<TextMeshProUGUI>(prefab, "AlmanacCounterText");
        }

        private static void HoldLowerHud(GameObject prefab)
        {
            var hud = prefab.AddComponent<BottomHudView>();
        }

        private static void HoldSettingsScreen(GameObject prefab)
        {
            var settings = prefab.AddComponent<SettingsScreenView>();
            settings.SettingsTab = Child<Transform>(prefab, "SettingsTab").gameObject;
            settings.HelpTab = Child<Transform>(prefab, "HelpTab").gameObject;
            settings.NotSettingsTabButtons = new List<GameObject>();
            settings.ConcedeButton = Child<Transform>(prefab, "ConcedeButton").gameObject;
            settings.PlayerIdText = Child<TextMeshProUGUI>(prefab, "PlayerId");
            settings.BuildVersionText = Child<TextMeshProUGUI>(prefab, "BuildVersion");
        }
    }
}
