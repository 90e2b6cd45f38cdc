/*
 * Acts as the single DraperService the injector hands out. It forwards each call to an inner
 * service that starts as a NullDraperService and is later replaced by the initializer with the
 * real client wrapper.
 */
using LoggingChannels = BravoNor.Engine.LogChannels;
using LanroNix.DraperClient;
using BravoNor.Engine;
using System.Collections.Generic;

namespace BravoNor.Draper {
    public class DraperServiceHolder : DraperService {

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public DraperAdShownSignal DraperAdShownSignal { private get; set;}
        
        public DraperService DraperService { private get; set; }

        public DraperServiceHolder() {
            DraperService = new NullDraperService(ChannelLogger);
        }

        public void GetAds (string placementName, Dictionary<string, string> attributes, System.Action<Queue<DraperNativeUnityAd>> onCompletion) {
            DraperService.GetAds(placementName, attributes, onCompletion);
        }

        public void Load (string placementName, Dictionary<string, string> attributes, System.Action<bool> hasLoadedCallback, int timeoutSeconds) {
            // Only Load catches exceptions. A throw from the inner service is logged and reported
            // as hasLoadedCallback(false), whereas exceptions from GetAds and Show propagate.
            try {
                DraperService.Load(placementName, attributes, hasLoadedCallback, timeoutSeconds);
            } catch (System.Exception ex) {
                ChannelLogger.LogError(LoggingChannels.DRAPER, string.Format("Exception trying to load placement: {0}. Exception: {1}", placementName, ex));
                hasLoadedCallback.Invoke(false);
            }
        }

        public void Show (ShowCompletedDelegate showCompletedDelegate) {
            DraperService.Show(showCompletedDelegate);
            // Dispatched as soon as Show returns, not when showCompletedDelegate runs. It is
            // dispatched even while the inner service is still the null service.
            DraperAdShownSignal.Dispatch();
        }
    }
}
