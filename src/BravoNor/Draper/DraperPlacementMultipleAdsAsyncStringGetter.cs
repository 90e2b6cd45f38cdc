using LoggingChannels = BravoNor.Engine.LogChannels;
using LanroNix.DraperClient;
using BravoNor.Core.Utilities;
using System.Collections.Generic;
using System.Text;

namespace BravoNor.Draper {
    //Grabs a String payload from a given single placement from the Draper client, handling all loading time outs and performing a call back once
    //the string payload has returned (or no longer will be available)
    public abstract class DraperPlacementMultipleAdsAsyncStringGetter : DraperPlacementAsyncStringGetter {

        //Returns a JSON Array String representation of all returned responses from a given placement
        protected override string GetStringFromAds (Queue<DraperNativeUnityAd> ads) {
            // An empty placement yields null, not "[]", so callers see a failed result.
            if (null == ads || ads.Count == 0) {
                ChannelLogger.LogDebug(LoggingChannels.DRAPER, "No ads returned for placement: " + GetPlacementName());
                return null;
            }

            // Payloads are joined raw inside brackets, so the result is a valid JSON array only if
            // each payload is valid JSON. Example: {"a":1} and {"b":2} become [{"a":1},{"b":2}].
            StringBuilder builder = new StringBuilder("[");
            // Dequeue empties the caller's queue as it goes.
            while (ads.Count > 0) {
                DraperNativeUnityAd ad = ads.Dequeue();
                builder.Append(ad.GetPayload());
                if (ads.Count > 0) {
                    builder.Append(",");
                }
            }
            builder.Append("]");
            return builder.ToString();
        }
    }
}
