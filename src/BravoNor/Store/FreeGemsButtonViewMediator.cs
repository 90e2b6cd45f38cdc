/*
 * Shows the free gems button while rewarded video ads are available and hides it when they stop
 * being available, using the availability signal. Taps open the ad overview screen. Both listeners
 * are added on register and removed on remove.
 */
namespace BravoNor.Store
{
	using strange.extensions.mediation.impl;

	using BravoNor.Engine;
	using BravoNor.Supersonic;

	public class FreeGemsButtonViewMediator : Mediator
	{
		[Inject]
		public VideoAdAvailabilityChangedSignal VideoAdAvailabilityChangedSignal { private get; set; }

		[Inject]
		public FreeGemsButtonView View { private get; set; }

		[Inject]
		public ShowAdOverviewScreenSignal ShowAdOverviewScreenSignal { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public ISupersonicClient SupersonicClient { private get; set; }

		public override void OnRegister()
		{
			this.VideoAdAvailabilityChangedSignal.AddListener(this.OnVideoAdAvailabilityChanged);
			this.View.Button.TapSignal.AddListener(this.OnButtonTapped);

			// Availability may already be true before any change signal arrives, so it is checked
			// once here. When no ad is available, nothing is called and the button keeps its
			// current active state.
			if (this.SupersonicClient.IsRewardedVideoAvailable("DefaultRewardedVideo"))
			{
				OnVideoAdAvailabilityChanged(true);
			}
		}

		public override void OnRemove()
		{
			this.VideoAdAvailabilityChangedSignal.RemoveListener(this.OnVideoAdAvailabilityChanged);
			this.View.Button.TapSignal.RemoveListener(this.OnButtonTapped);
		}

		/// <summary>
		/// Only the visibility changes here; tap handling stays the same in both cases.
		/// </summary>
		private void OnVideoAdAvailabilityChanged(bool isAdAvailable)
		{
			if (isAdAvailable)
			{
				this.ChannelLogger.LogDebug("ADS", "Video ads became available, so showing Free Gems button.");
				this.View.ShowButton();
			}
			else
			{
				this.ChannelLogger.LogDebug("ADS", "Video ads are no longer available, so hiding Free Gems button.");
				this.View.HideButton();
			}
		}

		private void OnButtonTapped()
		{
			this.ShowAdOverviewScreenSignal.Dispatch();
		}
	}
}
