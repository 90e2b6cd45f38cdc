using LoggingChannels = BravoNor.Engine.LogChannels;
using LanroNix.DraperClient;
using BravoNor.Core.Utilities;
using System;
using System.Collections.Generic;

namespace BravoNor.Draper{
    //Grabs a String payload from a given single placement from the Draper client, handling all loading time outs and performing a call back once
    //the string payload has returned (or no longer will be available)
    public abstract class DraperPlacementAsyncStringGetter : AsyncStringGetter {

        /// <summary>
        /// Base class for fetching a placement's payload as a string. Subclasses choose the
        /// placement and how the returned ads become a string.
        /// </summary>
        [Inject]
        public HeroesDraperClient HeroesDraperClient { private get; set; }

        [Inject]
        public BravoNor.Engine.ChannelLogger ChannelLogger { protected get; set; }

        private const int TIMEOUT_IN_SECONDS = 15;

        public abstract string GetPlacementName();

        /// <summary>
        /// The 15 second timeout is passed to the client, and onCompletion is expected to be
        /// invoked once with the outcome.
        /// </summary>
        public void GetString (Action<bool,string> onCompletion) {
            HeroesDraperClient.GetAds(GetPlacementName(), delegate (bool getAdsSuccess, Queue<DraperNativeUnityAd> ads) {
                ProcessLoadedAdds(getAdsSuccess, ads, onCompletion);
            }, TIMEOUT_IN_SECONDS);
        }

        //Generates a string from the passed in ad list
        protected abstract string GetStringFromAds (Queue<DraperNativeUnityAd> ads);

        private void ProcessLoadedAdds(bool getAdsSuccess, Queue<DraperNativeUnityAd> ads, Action<bool,string> onCompletion) {
            if (getAdsSuccess) {
                string resultString = GetStringFromAds(ads);
                // Success is reported only when the subclass produced a non-null string, so an
                // empty ad list reports false.
                onCompletion(null != resultString, resultString);
            } else {
                ChannelLogger.LogWarning(LoggingChannels.DRAPER, "Get ads failed for placement: " + GetPlacementName());
                onCompletion(false, null);
            }
        }
    }
}
