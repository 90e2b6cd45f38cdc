namespace BravoNor.Social
{
	using BravoNor.Application;
	using BravoNor.Game;
	using BravoNor.PVP;

	/// <summary>
	/// Gates entry to versus play on the player having a display name, unless the social service is
	/// kill-switched.
	/// </summary>
	public class VerifyPersonaNameSelectedForPVPCommand : HeroesCommand
	{
		[Inject]
		public SocialService SocialService { private get; set; }

		[Inject]
		public ShowPersonaNameSelectorSignal ShowPersonaNameSelectorSignal { private get; set; }

		[Inject]
		public ShowPVPValidatedSignal ShowPVPValidatedSignal { private get; set; }

		public override void Execute()
		{
			if (!this.SocialService.IsKillSwitched())
			{
				// Keeps the command alive until one of the connection callbacks calls Release.
				Retain();
				this.SocialService.DoNetworkConnectionGate(OnConnected, OnConnectionFailed);
			}
			else
			{
				// If the service is killed we should not prompt the user to select a name.
				// So here we just go straight to PVP selection.
				ShowPVPValidatedSignal.Dispatch();
			}
		}

		void OnConnected()
		{
			if (this.SocialService.IsUserPersonaDisplayNameSet())
			{
				ShowPVPValidatedSignal.Dispatch();
			}
			else
			{
				// The selector is handed the validated signal, so it can continue to versus play
				// once a name is chosen.
				ShowPersonaNameSelectorSignal.Dispatch(ShowPVPValidatedSignal);
			}
			Release();
		}

		/// <summary>
		/// On failure neither signal is dispatched, so the player stays where they are.
		/// </summary>
		void OnConnectionFailed()
		{
			Release();
		}
	}
}
