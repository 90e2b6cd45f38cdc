/*
 * Adds debug menu entries that each open one narrative prefab as an overlay screen. Adventure
 * entries come from a fixed list of prefab names. Hero entries come from HeroDataService, skip two
 * hero IDs, and are added only when CheatsModel reports that asset loading is available. Each
 * entry sits at Narrative/<subtype>/<name> in the menu and, when chosen, loads
 * Prefabs/UI/HeroNarratives/<name> through ShowNarrative. ShowNarrative reconfigures the single
 * injected narrative screen and pops it by name once the narrative completes.
 */
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.HeroReward;
namespace BravoNor.Utilities
{
    public class NarrativeDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        
        [Inject]
        public BravoNor.HeroReward.NarrativeLoadableScreen Screen { private get; set; }
        
        [Inject]
        public HeroDataService HeroDataService { private get; set; }
        
        [Inject]
        public CheatsModel CheatsModel { private get; set; }

        /// <summary>
        /// Adventure entries are added to the set before hero entries.
        /// </summary>
        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            AddAventureEntries(entrySet);
            AddHeroEntries(entrySet);
        }

        private void AddAventureEntries(DebugMenuEntrySet entrySet)
        {
            /*
             * Hero Narrative cards need to be manually added to this list
             */
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_BrainFreeze_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_BrainFreeze_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_BrainFreeze_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Chompzilla_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Chompzilla_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Chompzilla_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Citron_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Citron_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Citron_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ElectricBoogaloo_Page01_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ElectricBoogaloo_Page02_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ElectricBoogaloo_Page03_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_GrassKnuckles_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_GrassKnuckles_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_GrassKnuckles_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Greenshadow_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Greenshadow_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Greenshadow_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Immorticia_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Immorticia_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Immorticia_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Impfinity_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Impfinity_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Impfinity_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Neptuna_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Neptuna_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Neptuna_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_NightCap_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_NightCap_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_NightCap_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Professor_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Professor_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Professor_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rose_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rose_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rose_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rustbolt_Page01_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rustbolt_Page02_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rustbolt_Page03_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Smash_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Smash_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Smash_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SolarFlare_Page01_anim_R001");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SolarFlare_Page02_anim_R001");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SolarFlare_Page03_anim_R001");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Spudow_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Spudow_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Spudow_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SuperBrainz_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SuperBrainz_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SuperBrainz_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Torchwood_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Torchwood_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Torchwood_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_WallKnight_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_WallKnight_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_WallKnight_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ZMech_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ZMech_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ZMech_Pg3");
        }

        /// <summary>
        /// Files the entry under the Adventure subtype; the prefab path uses only narrativeName, so
        /// the name must match the prefab's file name.
        /// </summary>
        private void CreateAdventureNarrativeCheat(DebugMenuEntrySet entrySet, string narrativeName)
        {
            CreateNarrativeCheat(entrySet, "Adventure", narrativeName);
        }

        private void AddHeroEntries(DebugMenuEntrySet entrySet)
        {
            // When asset loading is unavailable no hero entries are added at all, while adventure
            // entries are still added.
            if (!CheatsModel.IsAssetLoadingAvailable())
            {
                return;
            } 
            // Hero IDs serve directly as narrative prefab names, so each included ID produces
            // Narrative/Hero/<id>, which opens Prefabs/UI/HeroNarratives/<id>.
            var allHeroIds = HeroDataService.GetAllHeroIds();
            foreach (var heroId in allHeroIds)
            {
                // These two IDs get no entry, and every other returned ID gets one.
                if (heroId == "Penelopea" || heroId == "CptBrainz")
                {
                    continue;
                }
                CreateHeroNarrativeCheat(entrySet, heroId);
            }
        }
        
        private void CreateHeroNarrativeCheat(DebugMenuEntrySet entrySet, string narrativeName)
        {
            CreateNarrativeCheat(entrySet, "Hero", narrativeName);
        }

        /// <summary>
        /// For example, subtype Adventure and name PvZH_Adv_Rose_Page01 give the menu path
        /// Narrative/Adventure/PvZH_Adv_Rose_Page01 and the prefab path
        /// Prefabs/UI/HeroNarratives/PvZH_Adv_Rose_Page01. The lambda captures narrativeName, so
        /// each entry opens its own prefab, and nothing loads until the entry is chosen.
        /// </summary>
        private void CreateNarrativeCheat(DebugMenuEntrySet entrySet, string cheatSubType, string narrativeName)
        {
            entrySet.AddActionEntry("Narrative/" + cheatSubType + "/" + narrativeName, () =>
            {
                ShowNarrative("Prefabs/UI/HeroNarratives/" + narrativeName);
            });
        }

        /// <summary>
        /// Reuses the single injected Screen instance, so each call replaces its prefab list and
        /// settings rather than creating a new screen.
        /// </summary>
        public void ShowNarrative(string prefabLocation)
        {
            // Clearing first leaves exactly one prefab on the screen; without it, paths from
            // earlier narratives would accumulate.
            Screen.PrefabPaths.Clear();
            Screen.PrefabPaths.Add(prefabLocation);
            // This name must match the one passed to PopScreenByName below, or the completed
            // narrative would not be removed.
            Screen.Name = "ProgressionNarrative";
            Screen.EnableTouchScript = true;
            // The handler is added with AddOnce each time a narrative is shown, and on completion
            // it pops the overlay by the name set above.
            Screen.OnNarrativeComplete.AddOnce(() =>
            {
                ScreenLoader.PopScreenByName("ProgressionNarrative");
            });
            // A fresh ScreenConfig hides the top HUD while the narrative is shown.
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = UI.TopHudConfig.HiddenConfig
            };
            // Overlays the narrative on the current screen asynchronously instead of replacing it,
            // and the completion handler's pop removes it again.
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
