using UnityEngine;

namespace BravoNor.Launcher
{
    public static partial class Prefabs
    {
        // The daily battle, event hub, event info and ad overview screens' prefabs hold the view that
        // their mediator binding expects; what those views read is left to the blanks. The name
        // entry prefab holds the game's view over the social layer's one, which it hands the name
        // the player types.
        static partial void DeclareEventScreens()
        {
            EngineLoop.PrefabContents["Prefabs/UI/DailyBattle/DailyBattleScreen"] = prefab => prefab.AddComponent<BravoNor.DailyBattle.DailyBattleScreenView>();
            // The event hub, with its slide-in and slide-out, which its close waits on.
            EngineLoop.PrefabContents["Prefabs/UI/ScheduledEventHubScreen"] = prefab =>
                prefab.AddComponent<BravoNor.ScheduledEvents.ScheduledEventHubScreenView>().EntranceAnimation = SlidingScreen(prefab);
            EngineLoop.PrefabContents["Prefabs/UI/ScheduledEventInfoScreen"] = prefab => prefab.AddComponent<BravoNor.ScheduledEvents.ScheduledEventInfoScreenView>();
            EngineLoop.PrefabContents["Prefabs/UI/Ads/AdOverviewScreen"] = prefab => prefab.AddComponent<BravoNor.Supersonic.AdOverviewScreenView>();
            EngineLoop.PrefabContents["Social/Prefabs/NameEntryPrefab"] = prefab =>
                prefab.AddComponent<BravoNor.Social.HeroesNameEntryView>().NameEntryView = prefab.AddComponent<IxlaRia.NameEntryView>();
        }
    }
}
