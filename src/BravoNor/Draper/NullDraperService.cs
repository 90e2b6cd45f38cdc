/*
 * Stands in for the ad service until the real one is ready, keeping only the logger passed to its
 * constructor, which each of its three methods uses to write a warning on the DRAPER channel.
 */
using LoggingChannels = BravoNor.Engine.LogChannels;
using LanroNix.DraperClient;
using BravoNor.Engine;
using System.Collections.Generic;

namespace BravoNor.Draper {
    
    /// <summary>
    /// Placeholder used until the client is ready. Every call only logs a warning, and the
    /// callbacks are never invoked.
    /// </summary>
    public class NullDraperService : DraperService{
        private readonly ChannelLogger ChannelLogger;

        public NullDraperService(ChannelLogger channelLogger) {
            ChannelLogger = channelLogger;
        }

        public void GetAds (string placementName, Dictionary<string, string> attributes, System.Action<Queue<DraperNativeUnityAd>> onCompletion) {
            ChannelLogger.LogWarning(LoggingChannels.DRAPER, string.Format("GetAds called before Draper initialized for placementName:{0}", placementName));
        }

        /// <summary>
        /// hasLoadedCallback is never called, so a caller waiting on a load gets no answer from
        /// this service; the holder reports false only when Load throws.
        /// </summary>
        public void Load (string placementName, Dictionary<string, string> attributes, System.Action<bool> hasLoadedCallback, int timeoutSeconds) {
            ChannelLogger.LogWarning(LoggingChannels.DRAPER, string.Format("Load called before Draper initialized for placementName:{0}", placementName));
        }

        public void Show (ShowCompletedDelegate showCompletedDelegate) {
            ChannelLogger.LogWarning(LoggingChannels.DRAPER, "Show called before Draper initialized");
        }
    }
}
