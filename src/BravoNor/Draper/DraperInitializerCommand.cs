/*
 * Finds the Draper client and its native ad provider under the context view, configures them and
 * activates the client. The command then retains itself and polls each frame until
 * LanroNix.Draper.Base exists. It then subscribes the telemetry emitter to ad events, wraps Base
 * in a DraperBaseWrapper and installs that in the shared DraperServiceHolder before releasing. If
 * either component is missing, nothing is activated and the holder keeps its initial service.
 */
using LoggingChannels = BravoNor.Engine.LogChannels;
namespace BravoNor.Draper {
    using BravoNor.Application;
    using BravoNor.Common;
    using BravoNor.Engine;
    using BravoNor.Engine.Utilities;
    using LanroNix.DraperClient;
    using strange.extensions.context.api;
    using System.Collections;
    using UnityEngine;

    public class DraperInitializerCommand : TimedCommand
    {
        /// <summary>
        /// Key of the environment string property that supplies the Draper server host; null is
        /// passed as its default value.
        /// </summary>
        const string DRAPER_SERVER_GATS_PROPERTY_NAME = "DraperServer";

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        [Inject]
        public LocaleProvider LocaleProvider { private get; set; }

        [Inject]
        public GatsClientInterface GatsClientInterface { private get; set; }

        [Inject]
        public HeroesNativeAdProviderActionDelegatee HeroesNativeAdProviderActionDelegatee { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public DraperServiceHolder DraperServiceHolder { private get; set; }

        [Inject]
        public DraperAdEventNimbleTelemetryEmitter DraperAdEventNimbleTelemetryEmitter { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public TrackingConstants TrackingConstants { private get; set; }

        private LanroNix.Draper DraperClient;
        
        protected override void OnExecute () {
            // The && short-circuits, so the native ad provider is left untouched when the client
            // is missing. Retain only runs when both steps succeed, which pairs it with the
            // Release at the end of the coroutine.
            if(ConfigureDraper() && ConfigureDraperNativeAdProvider()) {
                Retain();
                StartDraper();
            }
        }

        private bool ConfigureDraper () {
            DraperClient = FindDraper();
            if (null == DraperClient) {
                Logger.LogError(LoggingChannels.DRAPER, "Unable to find Draper");
                return false;
            }
            DraperClient.UrlScheme = "https://";
            // Whatever the GATS client returns, including the null default, is stored as the
            // server.
            DraperClient.Server = GatsClientInterface.GetEnvironmentStringProperty(DRAPER_SERVER_GATS_PROPERTY_NAME, null);
            DraperClient.Product = "plants-vs-zombiesheroes";
            // GetPlatform receives the client's current value but returns the tracking platform
            // string lowercased, so any platform set on the component is replaced.
            DraperClient.Platform = GetPlatform(DraperClient.Platform);
            DraperClient.Language = LocaleProvider.GetLocaleCode();

            Logger.LogDebug(LoggingChannels.DRAPER,
                "Draper config: " + DraperClient.UrlScheme + DraperClient.Server + "/<version>/" + DraperClient.Product + "/" +
                DraperClient.Platform + "/" + DraperClient.Language);

            return true;
        }

        private bool ConfigureDraperNativeAdProvider () {
            LanroNix.DraperClient.DraperNativeCanvasAdProvider draperNativeAdProvider = FindDraperNativeAdProvider();
            if (null == draperNativeAdProvider) {
                Logger.LogWarning(LoggingChannels.DRAPER, "Unable to find DraperNativeAdProvider");
                return false;
            }
            // The provider's existing handler is saved on the delegatee as DefaultHandler before
            // HandleAction is redirected to the delegatee. Swapping these steps would save the
            // delegatee's own handler instead.
            LanroNix.DraperClient.DraperNativeCanvasAdProvider.HandleActionDelegate currentHandler = draperNativeAdProvider.HandleAction;
            HeroesNativeAdProviderActionDelegatee.DefaultHandler = currentHandler;
            draperNativeAdProvider.HandleAction = HeroesNativeAdProviderActionDelegatee.HandleAction;

            return true;
        }

        private void StartDraper () {
            // The lookups include inactive children, so the client may still be inactive until
            // this point.
            DraperClient.gameObject.SetActive(true);
            RoutineRunner.StartCoroutine(WaitForDraperToBeInitializedThenUpdateDraperServiceHolder());
        }

        private LanroNix.Draper FindDraper () {
            // When several Draper components sit under the context view, only the first one
            // returned is used.
            LanroNix.Draper[] draperArray = ContextView.GetComponentsInChildren<LanroNix.Draper>(true);

            return draperArray.Length > 0 ? draperArray[0] : null;
        }

        private LanroNix.DraperClient.DraperNativeCanvasAdProvider FindDraperNativeAdProvider () {
            LanroNix.DraperClient.DraperNativeCanvasAdProvider[] draperNativeAdProviderArray = ContextView.GetComponentsInChildren<LanroNix.DraperClient.DraperNativeCanvasAdProvider>(true);

            return draperNativeAdProviderArray.Length > 0 ? draperNativeAdProviderArray[0] : null;
        }

        private string GetPlatform(string preConfiguredPlatform) {
            return TrackingConstants.GetPlatformString().ToLower();
        }

        private IEnumerator WaitForDraperToBeInitializedThenUpdateDraperServiceHolder() {
            // Yields one frame per check with no limit, so if Base never appears the command stays
            // retained.
            while (null == LanroNix.Draper.Base) {
                yield return null;
            }
            
            // The subscription happens before the service is installed, so ad events from calls
            // through the holder are already reported.
            LanroNix.Draper.Base.AdEvents += DraperAdEventNimbleTelemetryEmitter.HandleAdEvent;
            
            DraperBaseWrapper draperService = new DraperBaseWrapper();
            draperService.DraperBase = LanroNix.Draper.Base;
            // From here on, the holder forwards to the real client instead of its initial
            // NullDraperService.
            DraperServiceHolder.DraperService = draperService;
            Release();
        }
    }
}
