/*
 * Describes which prefabs make up the landing screen and what happens once the screen is fully
 * shown.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Quests;

namespace BravoNor.LandingScreen
{
    public class LandingScreenPrefabListLoadableScreen : PrefabListLoadableScreen
    {
        public const string LANDING_SCREEN_PREFAB_PATH = "Prefabs/UI/LandingScreen";
        public const string STINGER_EVENT_LANDING_SCREEN_PREFAB_PATH = "Prefabs/UI/LandingScreen_StingerEvent";
        public const string LANDING_SCREEN_LOWER_HUD_PREFAB_PATH = "Prefabs/UI/LandingLowerHUD";
        public const string LANDING_SCREEN_BUILD_VERSION_PREFAB_PATH = "Prefabs/UI/BuildVersion";

        public LandingScreenStartSignal StartSignal { private get; set; }
        public bool IsStingerEvent { private get; set; }

        /// <summary>
        /// Builds a list with this screen's three prefabs first, then appends whatever the base
        /// class lists. The main prefab is the stinger-event variant when IsStingerEvent is true.
        /// </summary>
        public override List<string> GetPrefabPathsToLoad()
        {
            List<string> prefabPaths = new List<string>()
            {
                IsStingerEvent ? STINGER_EVENT_LANDING_SCREEN_PREFAB_PATH : LANDING_SCREEN_PREFAB_PATH,
                LANDING_SCREEN_LOWER_HUD_PREFAB_PATH,
                LANDING_SCREEN_BUILD_VERSION_PREFAB_PATH
            };
            prefabPaths.AddRange(base.GetPrefabPathsToLoad());
            return prefabPaths;
        }

        /// <summary>
        /// StartSignal carries no inject attribute, so whoever creates this screen must set it
        /// before the screen is shown. It is dispatched before the screen-ready notification is
        /// sent.
        /// </summary>
        public override void OnScreenFullyShown()
		{
            StartSignal.Dispatch();

            SendScreenReadyNotification();
        }
    }
}
