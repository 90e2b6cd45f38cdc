/*
 * Opening the card inspection overlay runs through a command. It fills an injected screen request
 * with the overlay prefab path, a name, the config, and a faded screen setup with the top HUD
 * hidden. It then hands the request to the screen loader as a blocking overlay. When the loader
 * instantiates the prefab, the request passes the config to the overlay view's Configure.
 */
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Application;
using BravoNor.UI;

namespace BravoNor.CardInspection
{
    public class CardInspectionOverlayLoadableScreenRequest : PrefabListLoadableScreen
    {
        public CardInspectionOverlayConfig Config;

        /// <summary>
        /// Expects the prefab root to carry a CardInspectionOverlayView component.
        /// </summary>
        protected override void PrefabInstantiated(string prefabPath, UnityEngine.GameObject instantiatedObject)
        {
            CardInspectionOverlayView overlay = instantiatedObject.GetComponent<CardInspectionOverlayView>();

            overlay.Configure(Config);
        }
    }

    public class ShowCardInspectionOverlaySignal : Signal<CardInspectionOverlayConfig> {}

    public class ShowCardInspectionOverlayCommand : HeroesCommand
    {
        [Inject]
        public CardInspectionOverlayConfig Config {private get; set;}

        [Inject]
        public ScreenLoader ScreenLoader {private get; set;}

        [Inject]
        public CardInspectionOverlayLoadableScreenRequest Screen {private get; set;}

        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/CardInspectionOverlay");

            Screen.Name = "CardInspectionOverlay";
            Screen.Config = Config;
            Screen.ScreenConfig = new ScreenConfig { HudConfig = TopHudConfig.HiddenConfig, UseFade = true };

            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
