/*
 * Opens the daily battle screen. It configures the injected screen with its prefab path and name,
 * a context that does not load from a snapshot, and a visible top HUD with PvE presence. It then
 * hands the screen to the loader to pop back to the landing screen and replace from there.
 */
using BravoNor.Common;
using BravoNor.Social;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using BravoNor.UI;
using BravoNor.DailyBattle;

namespace BravoNor.DailyBattle
{
    public class ShowDailyBattleScreenSignal : Signal {}
	public class ShowDailyBattleScreenCommand : Command
	{
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        
        [Inject]
        public PrefabListLoadableScreenWithContext Screen { private get; set; }
        
		public override void Execute()
		{
			Screen.PrefabPaths.Add("Prefabs/UI/DailyBattle/DailyBattleScreen");
			Screen.Name = "DailyBattle";
			Screen.Context = new DailyBattleScreenContext
			{
				LoadFromSnapshot = false            
			};
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = TopHudConfig.VisibleConfig,
                Presence = HeroesPresenceKey.GamePve
            };
			ScreenLoader.PopToScreenThenReplaceAndMaintainAsync("LandingScreen", Screen);
		}
	}
}
