/*
 * Shows the account-link upsell overlay once per Origin user. A PlayerPrefs flag keyed by the user
 * id is checked, then set before the screen is shown. The command stays retained until
 * EaUpsellClosedSignal fires; EaLinkUpsellScreenMediator dispatches it when the close button is
 * pressed.
 */
using strange.extensions.command.impl;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Origin;
using BravoNor.UI;
using strange.extensions.signal.impl;
using BravoNor.PC;

namespace BravoNor.Origin
{
	public class ShowDrateDorUpsellCommand : Command
	{
		const string PREFAB_PATH = "Bootstrap/EALinkUpsellScreen";

		/// <summary>
		/// Formatted with UserId, e.g. user 42 gives the key "42.HasSeenUpsell".
		/// </summary>
		const string HAS_SEEN_UPSELL = "{0}.HasSeenUpsell";

		public ShowDrateDorUpsellCommand()
		{
		}

		[Inject]
		public IOriginClient OriginClient { get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { get; set; }

        [Inject]
        public strange.extensions.injector.api.IInjectionBinder InstanceFactory { private get; set; }

        [Inject]
        public EaUpsellClosedSignal EaUpsellClosedSignal { get; set;}

        public override void Execute()
        {
            string hasSeenUpsell = string.Format( HAS_SEEN_UPSELL, OriginClient.UserId );
            bool hasBeenShown = PlayerPrefs.GetInt( hasSeenUpsell, 0 ) == 1;

            if( hasBeenShown ) return;

            Retain();

            // The flag is written before the overlay loads, so the upsell counts as seen even if
            // the app exits while it is open.
            PlayerPrefs.SetInt( hasSeenUpsell, 1 );

            ShowUpsell();
        }

        void ShowUpsell()
        {
            // The listener is added once and before loading, so the first close releases the
            // command and later closes do nothing here.
            EaUpsellClosedSignal.AddOnce( Release );

            PrefabListLoadableScreen hudScreen = InstanceFactory.GetInstance< PrefabListLoadableScreen >();
            hudScreen.PrefabPaths.Add( PREFAB_PATH );
            // The mediator pops the screen by this exact name, so the two strings must match.
            hudScreen.Name = "EALinkUpsellScreen";
            hudScreen.ScreenConfig = new ScreenConfig 
            {  
                HudConfig = TopHudConfig.HiddenConfig,
                FadeAlpha = ScreenConfig.DarkerFadeAlpha,
                UseFade   = true
            };
            ScreenLoader.OverlayScreenAsync( hudScreen );
        }
	}
}
