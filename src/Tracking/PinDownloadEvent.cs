/*
 * Describes a tracking event named "download". The constructor adds four required string
 * parameters. The setters add optional numeric values through PinEvent's helpers, passing false as
 * the last argument where required numeric values elsewhere pass true.
 */
#pragma warning disable 1591

namespace Tracking
{
    class PinDownloadEvent : PinEvent
    {
        private PinDownloadEvent(string itemId, string itemType, string itemPlatform, string status)
            : base("download")
        {
            addRequiredParameterAsString("item_id", itemId);
            addRequiredParameterAsString("item_type", itemType);
            addRequiredParameterAsString("item_platform", itemPlatform);
            addRequiredParameterAsString("status", status);
        }

        void setDur(long dur)
        {
            // Adds a long under "dur", marked optional by the false argument.
            addParameterAsLong("dur", dur, false);
        }

        void setPercent(float percent)
        {
            // Adds the value as a float under "percent", optional.
            addParameterAsFloat("percent", percent, false);
        }

        void setDownloadId(long downloadId)
        {
            // Adds an optional long under "download_id".
            addParameterAsLong("download_id", downloadId, false);
        }

    }
}
