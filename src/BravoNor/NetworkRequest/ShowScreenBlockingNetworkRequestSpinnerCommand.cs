/*
 * Shows the blocking spinner as an overlay screen named NetworkRequestSpinner with busy presence.
 * The command stays retained until the screen reports it is visible. Retain keeps the command from
 * finishing when Execute returns, and HandleScreenVisible releases it.
 */
using BravoNor.Common;
using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using BravoNor.Social;

namespace BravoNor.NetworkRequest
{
	public class ShowScreenBlockingNetworkRequestSpinnerCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			Retain();
			
			Screen.Name = "NetworkRequestSpinner";
            Screen.OnVisibleSignal = new Signal();
            Screen.OnVisibleSignal.AddListener(HandleScreenVisible);
            Screen.ScreenConfig.Presence = HeroesPresenceKey.Busy;

			ScreenLoader.OverlayScreenAsync(Screen);
		}

        private void HandleScreenVisible()
        {
        	Release();
        }
	}
}
