/*
 * Prepares the injected screen request with the superpower stack prefab, a name and the injected
 * data, then overlays it with the blocking call. ScreenConfig is replaced with a new object that
 * sets only the fade and the darker fade alpha.
 */
using BravoNor.Application;
using BravoNor.Common;


namespace BravoNor.UI
{
    public class ShowSuperpowerStackScreenCommand : HeroesCommand
    {
        [Inject]
        public SuperpowerStackViewData Data { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public SuperpowerStackScreenRequest Screen { private get; set; }

        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/SuperpowerStackScreen");
            Screen.Name = "SuperpowerStack";
            Screen.Data = Data;
            Screen.ScreenConfig = new ScreenConfig
            {
                UseFade = true,
                FadeAlpha = ScreenConfig.DarkerFadeAlpha,
            };

            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
