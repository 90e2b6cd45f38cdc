/*
 * Record processor that marks a funnel event complete on the tracker for each record its trigger
 * accepts. The trigger also decides which record types it is offered. Config and Trigger must be
 * set before use, as TelemetryEventRecordProcessorFactory does.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Core.Data;
using BravoNor.Progression;

namespace BravoNor.Game
{
    public class TelemetryEventRecordProcessor : RecordProcessor
    {
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker
        {
            private get;
            set;
        }

        public TelemetryConfig Config;

        public GameEventTrigger Trigger;

        public void ProcessRecord(Record record)
        {
            if(Trigger.ShouldTrigger(record))
            {
                FunnelEvent();
            }
        }

        private void FunnelEvent()
        {
            // EventId is cast back to the enum it was stored from in TelemetryEventComponent.
            this.FunnelProgressTracker.CompleteEvent((CopernicusFunnelEventsVersionThree)this.Config.EventId);
        }

        public bool ProcessesType(Engine.RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }
    }
}
