/*
 * Builds and sends the Start and Finish rows of the Transition table. Both methods write the same
 * six fields over the table's base payload and fill the columns that do not apply with null, so
 * every row carries the same column set. The shared transition id links a Start row to its Finish
 * row.
 */
using Channels = BravoNor.Engine.LogChannels;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorTransitionTrackerReporter : UIBehaviorTransitionTrackerReporterInterface
    {
        [Inject] public ChannelLogger ChannelLogger { private get; set; }
        [Inject] public CopernicusClient CopernicusClient { private get; set; }
        [Inject] public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        public const string TRANSITIONID_FIELD_NAME = "TransitionID";
        public const string EVENT_FIELD_NAME = "Event";
        public const string STARTINGSCREEN_FIELD_NAME = "StartingScreen";
        public const string ENDINGSCREEN_FIELD_NAME = "EndingScreen";
        /// <summary>
        /// Additional info is sent under the column name Type.
        /// </summary>
        public const string ADDITIONALINFO_FIELD_NAME = "Type";
        public const string DURATION_FIELD_NAME = "Duration";
        public const string START_EVENT_VALUE = "Start";
        public const string FINISH_EVENT_VALUE = "Finish";
        
        public void ReportStartTransitionToCopernicus(string transitionId, UIBehaviorTransitionTrackerScreen fromScreen, string additionalInfo)
        {
            // A null additional info prints as <null> in the log but is still sent as null.
            ChannelLogger.LogDebug(Channels.METRICS, $"Reporting START Transition: ID {transitionId} from {fromScreen} with additional info {additionalInfo ?? "<null>"}");
            var payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Transition);
            payload[TRANSITIONID_FIELD_NAME] = transitionId;
            payload[EVENT_FIELD_NAME] = START_EVENT_VALUE;
            payload[STARTINGSCREEN_FIELD_NAME] = fromScreen.ToString();
            payload[ENDINGSCREEN_FIELD_NAME] = null;
            payload[ADDITIONALINFO_FIELD_NAME] = additionalInfo;
            // A null float? boxes to a null reference, so Duration is null on Start rows.
            payload[DURATION_FIELD_NAME] = default(float?);
            CopernicusClient.SendMetric(CopernicusTables.Transition, payload);
        }

        public void ReportEndTransitionToCopernicus(string transitionId, UIBehaviorTransitionTrackerScreen toScreen, string additionalInfo, float duration)
        {
            ChannelLogger.LogDebug(Channels.METRICS, $"Reporting END Transition: ID {transitionId} to {toScreen} with additional info {additionalInfo ?? "<null>"} and duration {duration}");
            var payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Transition);
            payload[TRANSITIONID_FIELD_NAME] = transitionId;
            payload[EVENT_FIELD_NAME] = FINISH_EVENT_VALUE;
            payload[STARTINGSCREEN_FIELD_NAME] = null;
            payload[ENDINGSCREEN_FIELD_NAME] = toScreen.ToString();
            payload[ADDITIONALINFO_FIELD_NAME] = additionalInfo;
            // Duration is the float value passed in, such as the tracker's difference of unscaled
            // times.
            payload[DURATION_FIELD_NAME] = duration;
            CopernicusClient.SendMetric(CopernicusTables.Transition, payload);
        }
    }
}
