/*
 * Shows, hides and enables the top HUD's child views from TopHudConfig values received over
 * signals. A CurrentConfig arrives through ApplyTopHudConfigSignal, and an OverrideConfig, while
 * set, takes precedence; removing the override reapplies CurrentConfig. The free gems button
 * combines its config flag with rewarded-video availability, store tutorial state and client clock
 * sync, and is recomputed whenever video availability changes. On registration the hidden config
 * is applied, and sound handlers are attached to every child button, inactive ones included.
 */
namespace BravoNor.UI
{
    using BravoNor.Common;
    using BravoNor.CopernicusEvents;
    using BravoNor.Engine;
    using BravoNor.Engine.Data;
    using Progression;
    using NetworkRequest;
    using strange.extensions.mediation.impl;
    using Purchasing;
    using Social;
    using Supersonic;
    using Identity;
    using UI;
    using UnityEngine.UI;

    internal class HudViewMediator : Mediator
    {
        /// <summary>
        /// A recorded purchase of this product counts as completing the store tutorial.
        /// </summary>
        private const string TUTORIAL_PACK_PRODUCT_NAME = "TutorialPack";
        /// <summary>
        /// Applied at registration, so every HUD element starts hidden until a config arrives.
        /// </summary>
        private static readonly TopHudConfig DefaultConfig = TopHudConfig.HiddenConfig;

        [Inject]
        public HudView View { private get; set; }
        [Inject]
        public ApplyTopHudConfigSignal ApplyTopHudConfigSignal { private get; set; }
        [Inject]
        public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { private get; set; }
        [Inject]
        public SocialService SocialService { private get; set; }
        [Inject]
        public OverrideTopHudConfigSignal OverrideTopHudConfigSignal { private get; set; }
        [Inject]
        public RemoveOverrideTopHudConfigSignal RemoveOverrideTopHudConfigSignal { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }
        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }
		[Inject]
		public DisableChatIconSignal DisableChatIconSignal { private get; set; }
		[Inject]
		public ISupersonicClient SupersonicClient { private get; set;}
        [Inject]
        public VideoAdAvailabilityChangedSignal VideoAdAvailabilityChangedSignal { private get; set; }
        [Inject]
        public UserService UserService { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public PurchaseHistoryProvider PurchaseHistoryProvider { private get; set; }
        [Inject]
        public ServerClientClockSyncDetector ServerClientClockSyncDetector { private get; set; }
        
        /// <summary>
        /// Kept up to date even while an override is active, so RemoveOverrideConfig can restore
        /// it.
        /// </summary>
        private TopHudConfig CurrentConfig;
        /// <summary>
        /// Non-null means the override wins over CurrentConfig for every apply.
        /// </summary>
        private TopHudConfig OverrideConfig;

        public override void OnRegister()
        {
            ApplyTopHudConfigSignal.AddListener(ApplyCurrentConfig);
            OverrideTopHudConfigSignal.AddListener(SetOverrideConfig);
            RemoveOverrideTopHudConfigSignal.AddListener(RemoveOverrideConfig);
            VideoAdAvailabilityChangedSignal.AddListener(this.OnVideoAdsAvailabilityChanged);

            ApplyCurrentConfig(DefaultConfig);

            // Passing true includes inactive buttons, so buttons hidden by the initial hidden
            // config still get sound handlers.
            Button[] childButtons = this.gameObject.GetComponentsInChildren<Button>(true);
            AutoGUISoundEventGenerator.AddHandlersForButtons(childButtons, this.gameObject.name);
        }

        public override void OnRemove()
        {
            ApplyTopHudConfigSignal.RemoveListener(ApplyCurrentConfig);
            OverrideTopHudConfigSignal.RemoveListener(SetOverrideConfig);
            RemoveOverrideTopHudConfigSignal.RemoveListener(RemoveOverrideConfig);
            VideoAdAvailabilityChangedSignal.RemoveListener(this.OnVideoAdsAvailabilityChanged);
        }

        private void ApplyCurrentConfig(TopHudConfig config)
        {
            CurrentConfig = config;
            // While an override is set, a new current config is only stored, not shown.
            if (OverrideConfig == null)
                ApplyConfig(CurrentConfig);
        }

        private void ApplyConfig(TopHudConfig config)
        {
            // Once the view has seen OnApplicationQuit, applying a config logs an error and
            // changes nothing.
            if (View.IsQuitting)
            {
                Logger.LogError("RESOURCE_LOADING", "Applying config during app quitting");
                return;
            }
            this.DetermineChatIconStatus(config);

            View.GemCounterView.gameObject.SetActive(config.ShowGemCount);
            View.QuestButtonView.gameObject.SetActive(config.ShowQuestsMarker);
            View.SettingsButton.gameObject.SetActive(config.ShowSettingsButton);
            View.HudCollectionIconView.gameObject.SetActive(config.ShowCollectionIcon);
            ApplyFreeGemsVisibilityConfig(config);

            View.GemCounterView.SetInteractionDisabled(config.DisallowInteraction);
            View.QuestButtonView.SetInteractionDisabled(config.DisallowInteraction);
            View.SettingsButton.SetInteractionDisabled(config.DisallowInteraction);
            View.FreeGemsButtonView.SetInteractionDisabled(config.DisallowInteraction);
            // The chat icon is also non-interactive whenever the social service is kill-switched,
            // whatever the config says.
            View.ChatIconView.SetInteractionDisabled(config.DisallowInteraction || SocialService.IsKillSwitched());

            View.SettingsButton.SetInitialTab(config.InitialSettingsTab);
            
        }

        private void ApplyFreeGemsVisibilityConfig(TopHudConfig config)
        {
            var isConfigSettingEnabled = config.ShowFreeGemsButton;
            var isRewardedVideoAvailable = SupersonicClient.IsRewardedVideoAvailable("DefaultRewardedVideo");
            var showFreeGemsButton = isConfigSettingEnabled && isRewardedVideoAvailable;

            ChannelLogger.LogVerbose("ADS", string.Format("Preparing to set Free Gems Button visibility based on config setting ({0}) and rewarded video availability ({1})", isConfigSettingEnabled, isRewardedVideoAvailable));
            // The first argument already includes the config flag, which
            // SetFreeGemsButtonVisibility checks again together with the other conditions.
            this.SetFreeGemsButtonVisibility(showFreeGemsButton, config);	
        }

        private void SetFreeGemsButtonVisibility(bool rewardedVideoAvailable, TopHudConfig config)
        {
            var isConfigSettingEnabled = config.ShowFreeGemsButton;
            var isStoreTutorialCompleted = this.IsStoreTutorialCompleted();
            var isClientOutOfSyncWithServer = ServerClientClockSyncDetector.IsClientOutOfSyncWithServer;

            // Every condition must hold. Example: video available, config flag on, tutorial tag at
            // 1 and clock in sync shows the button; any one of them false hides it.
            var shouldShowFreeGemsButton = rewardedVideoAvailable && isConfigSettingEnabled && isStoreTutorialCompleted && !isClientOutOfSyncWithServer;
            ChannelLogger.LogVerbose("ADS", string.Format("Setting FreeGemsButtonView visibility based on rewarded video availability ({0}), config setting ({1}), store tutorial completed state ({2}), isClientOutOfSyncWithServer ({3})", rewardedVideoAvailable, isConfigSettingEnabled, isStoreTutorialCompleted, isClientOutOfSyncWithServer));
            View.FreeGemsButtonView.gameObject.SetActive(shouldShowFreeGemsButton);
        }

        private void SetOverrideConfig(TopHudConfig config)
        {
            OverrideConfig = config;
            // The override is shown at once, regardless of CurrentConfig.
            ApplyConfig(OverrideConfig);
        }

        private void RemoveOverrideConfig()
        {
            OverrideConfig = null;
            // After registration CurrentConfig is at least DefaultConfig, so this restores a real
            // config.
            ApplyConfig(CurrentConfig);
        }

        private void DetermineChatIconStatus(TopHudConfig config)
        {
            var chatIconShouldBeEnabled = this.ShouldChatIconBeEnabled(config);
            View.ChatIconView.gameObject.SetActive(chatIconShouldBeEnabled);

            if (!chatIconShouldBeEnabled)
            {
                // Dispatched on every apply that hides the icon, not only when it changes from
                // shown to hidden.
                this.DisableChatIconSignal.Dispatch();
            }
        }

        private bool ShouldChatIconBeEnabled(TopHudConfig config)
        {
            // The local holds the negation, so it is true when the service is not kill-switched.
            // The icon needs that, the config flag and plant FTUE completion.
            var isKillSwitched = !SocialService.IsKillSwitched();
            var completedPlantFtue = ProgressionUtility.HasCompletedPlantFtue();
            return config.ShowChatIcon && isKillSwitched && completedPlantFtue;
        }

		/// <summary>
		/// Only the free gems button is recomputed here, using the passed availability instead of
		/// querying the Supersonic client.
		/// </summary>
		private void OnVideoAdsAvailabilityChanged(bool isAvailable)
		{
			// Uses the override config while one is showing, otherwise CurrentConfig.
			this.SetFreeGemsButtonVisibility(isAvailable, this.OverrideConfig ?? this.CurrentConfig);
		}

        /// <summary>
        /// The store tutorial counts as completed when its user tag is above zero or the tutorial
        /// pack has been purchased at least once.
        /// </summary>
        private bool IsStoreTutorialCompleted()
        {
            // user might enter store first time through these paths
            return UserService.GetTagValue(UserTag.StoreTutorialShown) > 0 || IsTutorialPackPurchased();
        }

        private bool IsTutorialPackPurchased()
        {
            return PurchaseHistoryProvider.PurchaseCountForProduct(TUTORIAL_PACK_PRODUCT_NAME) > 0;
        }
    }
}
