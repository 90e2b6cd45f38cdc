/*
 * Shows an empty overlay screen named "PostGameHoldingTank", with no fade, a hidden HUD and a busy
 * presence. It pops back to the "Game" screen, then replaces it while maintaining it. The injected
 * action is attached to the screen's visibility signal, so it runs once the screen has been shown.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Social;
using BravoNor.UI;

namespace BravoNor.GameOver
{
    public class ShowPostGameHoldingTankCommand : HeroesCommand
    {
        [Inject] public System.Action OnShownAction { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = "PostGameHoldingTank";
            Screen.ScreenConfig = new ScreenConfig()
            {
                UseFade = false,
                HudConfig = TopHudConfig.HiddenConfig,
                Presence = HeroesPresenceKey.Busy
            };

            Screen.PrefabPaths.Add("Prefabs/UI/EmptyOverlay");

            // A new signal is created here, so the action added next is its only listener.
            Screen.OnVisibleSignal = new strange.extensions.signal.impl.Signal();
            Screen.OnVisibleSignal.AddListener(OnShownAction); // Fire this when the screen has been shown
            
            ScreenLoader.PopToScreenThenReplaceAndMaintainAsync("Game", Screen);
        }
    }
}
