/*
 * Wraps the static Supersonic SDK agent for rewarded video. Start sets custom parameters,
 * subscribes to the SDK's static events, starts the agent and initializes the rewarded video unit
 * for the current identity. Each SDK callback is logged and dispatched again as an injected
 * signal: open, start, end and close carry the last requested placement, and reward grants carry
 * the SDK's placement. Availability combines fulfillment, the daily cap and a check that the
 * current identity still matches the user id recorded at initialization. HandleEnabled and
 * HandleDisabled add and remove the subscriptions, guarded by IsListening.
 */
using ChannelNames = BravoNor.Engine.LogChannels;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using strange.extensions.signal.api;
using UnityEngine;
using BravoNor.Multiplayer.Config;
using BravoNor.NetworkRequest;
using BravoNor.Identity;
using BravoNor.Game;
using strange.extensions.signal.impl;
using BravoNor.Application;

namespace BravoNor.Supersonic
{
    public class HeroesSupersonicClient : ISupersonicClient
    {
        /// <summary>
        /// Guards against adding the SDK handlers twice; only ListenToSignals sets it and only
        /// StopListeningToSignals clears it.
        /// </summary>
        private bool IsListening = false;

        /// <summary>
        /// Static, so every instance shares it and it outlives any one of them. It is null until
        /// InitializeRewardedVideoUnit first runs, then holds the identity the SDK was initialized
        /// with.
        /// </summary>
        private static string InitializedUserId;

        private readonly Dictionary<string, SupersonicPlacement> PlacementMappings = new Dictionary<string, SupersonicPlacement>();

        [Inject]
        public VideoAdOpenedSignal VideoAdOpenedSignal { private get; set; }

        [Inject]
        public VideoAdStartedSignal VideoAdStartedSignal { private get; set; }

        [Inject]
        public VideoAdEndedSignal VideoAdEndedSignal { private get; set; }

        [Inject]
        public VideoAdClosedSignal VideoAdClosedSignal { private get; set; }

        [Inject]
        public VideoAdsInitializationSucceededSignal VideoAdsInitializationSucceededSignal { private get; set; }

        [Inject]
        public VideoAdsInitializationFailedSignal VideoAdsInitializationFailedSignal { private get; set; }

        [Inject]
        public VideoAdAvailabilityChangedSignal VideoAdAvailabilityChangedSignal { private get; set; }

        [Inject]
        public VideoAdRewardGrantedSignal VideoAdRewardGrantedSignal { private get; set; }

        [Inject]
        public IIncentivizedAdsCredentialsProvider IncentivizedAdsCredentialsProvider { private get; set; }

        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public AssetBundleInfoProvider AssetBundleInfoProvider { private get; set; }

        [Inject]
        public IAdAvailabilityProvider AdAvailabilityProvider { private get; set; }

        [Inject]
        public AppPauseStatusChangedSignal AppPauseStatusChangedSignal { private get; set; }

        /// <summary>
        /// ShowRewardedVideo sets this before the ad is shown, and the open, start, end and close
        /// handlers dispatch it, so their signals carry whatever placement was last requested.
        /// </summary>
        public SupersonicPlacement LastRequestedPlacement { get; private set; }
        /// <summary>
        /// Set only when the SDK reports a reward, before VideoAdRewardGrantedSignal is dispatched,
        /// so listeners can already read it.
        /// </summary>
        public SupersonicPlacement LastRewardedPlacement { get; private set; }

        public void Start()
        {
            // Setup runs on the first start, or again only while the current identity still equals
            // the recorded one. After an identity change, Start does nothing and the user-id check
            // keeps ads unavailable.
            if (InitializedUserId == null || IsUserIdValidForThisSession())
            {
                ChannelLogger.LogDebug(ChannelNames.ADS, "Starting Supersonic Agent.");

                // Custom parameters are set before the agent starts, and handlers are attached
                // before start and initialization so early SDK callbacks reach them. The user id
                // is recorded only after initRewardedVideo is called.
                SetRewardedVideoCustomParameters();
                ListenToSignals();

                global::Supersonic.Agent.start();

                InitializeRewardedVideoUnit();
            }
        }

        public bool IsRewardedVideoAvailable(string placementName)
        {
            // All three must hold: the provider reports fulfillment, this placement's daily cap is
            // not reached, and the identity still matches the initialized user id. Before
            // initialization, InitializedUserId is null, so the result is false whenever an
            // identity exists.
            var isAvailable = AdAvailabilityProvider.IsVideoAdFulfillmentAvailable() 
                && !AdAvailabilityProvider.IsDailyCapReached(placementName) 
                && IsUserIdValidForThisSession();
            
            ChannelLogger.LogVerbose(ChannelNames.ADS, "Checking if rewarded video is available: " + isAvailable);
            
            return isAvailable;
        }

        public void ShowRewardedVideo(string placementName)
        {
            // The placement is looked up and stored before the ad is shown so that the callbacks
            // for this ad report it.
            var placement = global::Supersonic.Agent.getPlacementInfo(placementName);
            LastRequestedPlacement = placement;

            ChannelLogger.LogVerbose(ChannelNames.ADS, "LastRequestedPlacement Reward Name = " + placement.getRewardName());

            var userId = IdentityProvider.GetIdentity();
            ChannelLogger.LogVerbose(ChannelNames.ADS, string.Format("Setting dynamic user id to {0} prior to showing rewarded video.", userId));

            // The SDK's dynamic user id is refreshed from the current identity on every show,
            // separately from the id passed at initialization.
            global::Supersonic.Agent.setDynamicUserId(userId);

            ChannelLogger.LogDebug(ChannelNames.ADS, "Attempting to show rewarded video.");

            global::Supersonic.Agent.showRewardedVideo(placementName);
        }

        public void HandleApplicationPause()
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "Handling Application Pause.");

            global::Supersonic.Agent.onPause();
        }

        public void HandleApplicationResume()
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "Handling Application Resume.");

            global::Supersonic.Agent.onResume();
        }

        /// <summary>
        /// Re-attaches the SDK and pause handlers; when handlers are already attached, this only
        /// logs an error.
        /// </summary>
        public void HandleEnabled()
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "HandleEnabled.");

            ListenToSignals();
        }

        /// <summary>
        /// Detaches the handlers; it does nothing when not listening, so repeated calls are
        /// harmless.
        /// </summary>
        public void HandleDisabled()
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "HandleDisabled.");

            StopListeningToSignals();
        }

        public SupersonicPlacement GetPlacementInfo(string placementName)
        {
            return global::Supersonic.Agent.getPlacementInfo(placementName);
        }

        public string GetLastRequestedPlacementName()
        {
            if (LastRequestedPlacement == null)
            {
                return null;
            }

            return LastRequestedPlacement.getPlacementName();
        }

        public string GetLastRewardedPlacementName()
        {
            if (LastRewardedPlacement == null)
            {
                return null;
            }

            return LastRewardedPlacement.getPlacementName();
        }

        private void ListenToSignals()
        {
            // A second subscription without StopListeningToSignals in between would add every
            // handler again and double each dispatched signal, so it is refused and logged.
            if (IsListening)
            {
                ChannelLogger.LogError(ChannelNames.ADS, "Trying to listen to signals twice. Investigate why!");
                return;
            }

            SupersonicEvents.onRewardedVideoInitSuccessEvent += OnRewardedVideoInitSuccess;
            SupersonicEvents.onRewardedVideoInitFailEvent += OnRewardedVideoInitFail;
            SupersonicEvents.onRewardedVideoAdOpenedEvent += OnRewardedVideoAdOpened;
            SupersonicEvents.onVideoStartEvent += OnVideoStarted;
            SupersonicEvents.onVideoEndEvent += OnVideoEnded;
            SupersonicEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosed;
            SupersonicEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewarded;
            SupersonicEvents.onVideoAvailabilityChangedEvent += OnVideoAvailabilityChanged;
            // Pause forwarding shares the listening state, so while disabled the SDK receives no
            // onPause or onResume.
            AppPauseStatusChangedSignal.AddListener(OnApplicationPauseStatusChanged);

            IsListening = true;
        }

        /// <summary>
        /// true maps to Agent.onPause and false to Agent.onResume.
        /// </summary>
        private void OnApplicationPauseStatusChanged(bool isPaused)
        {
            if (isPaused)
            {
                HandleApplicationPause();
            }
            else
            {
                HandleApplicationResume();
            }
        }

        private void OnRewardedVideoAdRewarded(SupersonicPlacement placement)
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "Video ad reward granted for placement: " + placement.getPlacementName());
            LastRewardedPlacement = placement;
            VideoAdRewardGrantedSignal.Dispatch(placement);
        }

        private void OnVideoAvailabilityChanged(bool isAdAvailable)
        {
            // The SDK event carries only a bool, so the cap is checked for the fixed placement
            // name DefaultRewardedVideo.
            var isCapped = AdAvailabilityProvider.IsDailyCapReached("DefaultRewardedVideo");

            ChannelLogger.LogDebug(ChannelNames.ADS, string.Format("Video ads availability changed, ad units available == {0} and availability + isCapped == {1}, isValidUserId == {2}", isAdAvailable, isCapped, IsUserIdValidForThisSession()));
            // Example: the SDK reports true, the cap is not reached and the identity matches, so
            // true is dispatched; if any one of these fails, false is dispatched.
            VideoAdAvailabilityChangedSignal.Dispatch(isAdAvailable && !isCapped && IsUserIdValidForThisSession());
        }

        private bool IsUserIdValidForThisSession()
        {
            // Both parts are needed: without an identity no id can match, and a changed identity
            // no longer equals the static id recorded by InitializeRewardedVideoUnit.
            return IdentityProvider.HasIdentity() && InitializedUserId == IdentityProvider.GetIdentity();
        }

        private void OnRewardedVideoAdOpened()
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "Video ad opened for placement: " + LastRequestedPlacement.getPlacementName());

            VideoAdOpenedSignal.Dispatch(LastRequestedPlacement);
        }

        private void OnRewardedVideoAdClosed()
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "Video ad closed.");

            VideoAdClosedSignal.Dispatch(LastRequestedPlacement);
        }

        /// <summary>
        /// The SDK error object is not passed on; listeners only learn that initialization failed.
        /// </summary>
        private void OnRewardedVideoInitFail(SupersonicError obj)
        {
            ChannelLogger.LogError(ChannelNames.ADS, "Video ad initialization failed.");

            VideoAdsInitializationFailedSignal.Dispatch();
        }

        private void OnRewardedVideoInitSuccess()
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "Video ad initialization succeeded.");

            VideoAdsInitializationSucceededSignal.Dispatch();
        }

        private void StopListeningToSignals()
        {
            if (!IsListening)
            {
                return;
            }

            // Each removal mirrors an addition in ListenToSignals; a handler added there but not
            // removed here would keep firing after HandleDisabled.
            SupersonicEvents.onRewardedVideoInitSuccessEvent -= OnRewardedVideoInitSuccess;
            SupersonicEvents.onRewardedVideoInitFailEvent -= OnRewardedVideoInitFail;
            SupersonicEvents.onRewardedVideoAdOpenedEvent -= OnRewardedVideoAdOpened;
            SupersonicEvents.onVideoStartEvent -= OnVideoStarted;
            SupersonicEvents.onVideoEndEvent -= OnVideoEnded;
            SupersonicEvents.onRewardedVideoAdClosedEvent -= OnRewardedVideoAdClosed;
            SupersonicEvents.onRewardedVideoAdRewardedEvent -= OnRewardedVideoAdRewarded;
            SupersonicEvents.onVideoAvailabilityChangedEvent -= OnVideoAvailabilityChanged;
            AppPauseStatusChangedSignal.RemoveListener(OnApplicationPauseStatusChanged);

            IsListening = false;
        }

        private void OnVideoStarted()
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "Incentivized Ad video started.");

            VideoAdStartedSignal.Dispatch(LastRequestedPlacement);
        }

        private void OnVideoEnded()
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "Incentivized Ad video ended.");

            VideoAdEndedSignal.Dispatch(LastRequestedPlacement);
        }

        private Dictionary<string, string> BuildRewardedVideoCustomParameters()
        {
            // contentVersion, the loaded asset bundle version, is the only custom parameter sent
            // to the SDK.
            var customParameters = new Dictionary<string, string>
            {
                { "contentVersion", AssetBundleInfoProvider.GetLoadedVersion() },
            };
            return customParameters;
        }

        private void InitializeRewardedVideoUnit()
        {
            var appKey = IncentivizedAdsCredentialsProvider.SupersonicAppKey;
            var userId = IdentityProvider.GetIdentity();

            ChannelLogger.LogDebug(ChannelNames.ADS, string.Format("Initializing Rewarded Video for appKey {0} and user id {1}", appKey, userId));

            // InitializedUserId records the identity read here, so later session checks compare
            // against it.
            global::Supersonic.Agent.initRewardedVideo(appKey, userId);

            InitializedUserId = userId;
        }

        private void SetRewardedVideoCustomParameters()
        {
            var customParameters = BuildRewardedVideoCustomParameters();

            var debugMessage = string.Format("Setting Rewarded video custom parameters: {0}", customParameters.ToDebugString());
            ChannelLogger.LogDebug(ChannelNames.ADS, debugMessage);

            // Applied through the SDK config singleton; Start calls this before Agent.start.
            SupersonicConfig.Instance.setRewardedVideoCustomParams(customParameters);
        }
    }
}
