/*
 * Runs as a Strange IoC command that marks events as both started and done. It covers each known
 * event whose position in start-time order is at or before the given event, and skips those where
 * the user has made no progress. The marking itself happens by dispatching a single
 * MarkScheduledEventsAsStartedOrDoneSignal with the ids it gathered.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using strange.extensions.command.impl;

namespace BravoNor.ScheduledEvents
{
    public class MarkOldEventsAsStartedAndDoneCommand : Command
    {
        [Inject]
        public MarkOldEventsAsStartedAndDoneParams MarkOldEventsAsStartedAndDoneParams { private get; set; }

        [Inject]
        public MarkScheduledEventsAsStartedOrDoneSignal MarkScheduledEventsAsStartedOrDoneSignal { private get; set; }

        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        
        public override void Execute()
        {
            List<int> knownEventsInStartTimeOrder = ScheduledEventsUtility.GetKnownEventIdsSortedByStartTime();
            // An id that is not among the known events is logged, and the command ends without
            // marking anything.
            int cutoffIndex = knownEventsInStartTimeOrder.FindIndex(arg => arg == MarkOldEventsAsStartedAndDoneParams.LastEventToMark);
            if (cutoffIndex == -1)
            {
                ChannelLogger.LogError("SCHEDULED_EVENTS", "Attempting to MarkOldEventsAsStartedAndDone, but event id " + MarkOldEventsAsStartedAndDoneParams.LastEventToMark + " is not valid!");
                return;
            }

            List<int> eventIdsToMark = new List<int>();

            // The bound is inclusive, so the named event is considered too. Example: with order
            // [7, 2, 9] and LastEventToMark 2, events 7 and 2 are checked and 9 is not.
            for (int i = 0; i <= cutoffIndex; i++)
			{
                int eventId = knownEventsInStartTimeOrder[i];
                bool hasUserMadeProgress = ScheduledEventsUtility.HasUserMadeProgressInEvent(eventId);
                if (!hasUserMadeProgress)
                {
                    continue;   
                }

                eventIdsToMark.Add(eventId);
             } 

            // If no event up to the cutoff has progress, no signal is sent.
            if (eventIdsToMark.Count > 0)
            {
                MarkScheduledEventsAsStartedOrDoneSignal.Dispatch(new MarkScheduledEventsAsStartedOrDoneParams { EventIds = eventIdsToMark, MarkAsDone = true, MarkAsStarted = true });   
            }
        }
    }
}
