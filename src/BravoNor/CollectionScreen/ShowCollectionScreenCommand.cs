/*
 * Command that sets up the injected deck-editor screen as the collection screen and hands it to
 * the screen loader. Name, prefab path, HUD, presence and card-screen config are all set before
 * the load call, so the loader receives a fully configured screen.
 */
using BravoNor.DeckEditor;
using BravoNor.UI;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Social;
using BravoNor.Engine;

namespace BravoNor.CollectionScreen
{
    public class ShowCollectionScreenSignal : Signal
    {
    }

    public class ShowCollectionScreenCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public DeckEditorLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = "CollectionScreen";
            Screen.PrefabPaths.Add("Prefabs/UI/CollectionScreen");
            Screen.ScreenConfig.HudConfig = TopHudConfig.VisibleConfig;
            Screen.ScreenConfig.Presence = HeroesPresenceKey.Collection;
            // The collection opens on the Plants faction and is driven by
            // CollectionScreenController.
            Screen.CardScreenConfig = new CollectionScreenConfig()
            {
                DeckEditorControllerType = typeof(CollectionScreenController),
                Faction = FactionType.Plants
            };
            ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
        }
    }
}
