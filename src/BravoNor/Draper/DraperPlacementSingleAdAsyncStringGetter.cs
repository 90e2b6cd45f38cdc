using LoggingChannels = BravoNor.Engine.LogChannels;
using LanroNix.DraperClient;
using BravoNor.Core.Utilities;
using System.Collections.Generic;

namespace BravoNor.Draper {
    //Grabs a String payload from a given single placement from the Draper client, handling all loading time outs and performing a call back once
    //the string payload has returned (or no longer will be available)
    public abstract class DraperPlacementSingleAdAsyncStringGetter : DraperPlacementAsyncStringGetter {

        //Returns the inner string from the fist inner ad payload, expecting a single value to be returned in a given placement
        protected override string GetStringFromAds (Queue<DraperNativeUnityAd> ads) {
            if (null == ads || ads.Count == 0) {
                ChannelLogger.LogDebug(LoggingChannels.DRAPER, "No ads returned for placement: " + GetPlacementName());
                return null;
            }
            // Peek leaves the queue unchanged. Only the first ad's payload is used, and any
            // further ads are ignored.
            DraperNativeUnityAd ad = ads.Peek();
            return ad.GetPayload();
        }
    }
}
