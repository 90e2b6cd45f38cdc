using BravoNor.Core.Data;
using BravoNor.Game;
using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// Created by the SuggestedActionRecordProcessorFactory when a game event is created
    /// Triggers the SuggestedActionListenerContainer
    /// Saves the SuggestedActionTelemetryConfig for the listener to use
    /// Saves the trigger for determining when to start processing
    /// </summary>
    public class SuggestedActionRecordProcessor : RecordProcessor
    {
        [Inject]
        public SuggestedActionListenerContainer ListenerContainer { private get; set; }

        public SuggestedActionTelemetryConfig Config;
        public GameEventTrigger Trigger;
        
        /// <summary>
        /// When a record matches, listening starts and the trigger is told it has fired. Whether it
        /// can fire again depends on the trigger.
        /// </summary>
        public void ProcessRecord(Record record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                ListenerContainer.StartListening(Config);
                Trigger.HandleWasTriggered();
            }
        }

        /// <summary>
        /// Only record types that the trigger cares about are sent to this processor.
        /// </summary>
        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }


    }
}
