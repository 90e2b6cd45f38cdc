/*
 * Declares a signal whose command sets or clears the started and done counters of scheduled events
 * in the local player inventory. For each requested event that has a configuration, the command
 * fetches or creates the event's progress entry, changes the chosen counters, and records the same
 * change in the delta inventory. Both inventories are written through their persisters only if at
 * least one counter actually moved.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace BravoNor.ScheduledEvents
{
    public class MarkScheduledEventsAsStartedOrDoneParams
    {
        /// <summary>
        /// Defaults to an empty list, so a payload with no ids changes and writes nothing.
        /// </summary>
        public List<int> EventIds = new List<int>();
        public bool MarkAsStarted;
        public bool MarkAsDone;
        /// <summary>
        /// When true, the selected counters are reset to zero instead of raised. MarkAsStarted and
        /// MarkAsDone still choose which counters are touched.
        /// </summary>
        public bool ClearInsteadOfSet;
    }

    public class MarkScheduledEventsAsStartedOrDoneSignal : Signal<MarkScheduledEventsAsStartedOrDoneParams>
    {
    }

    public class MarkScheduledEventsAsStartedOrDoneCommand : Command
    {
        [Inject]
        public MarkScheduledEventsAsStartedOrDoneParams Params { private get; set; }

        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }

        [Inject]
        public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }

        public override void Execute()
        {
            PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();

            //set up the delta inventory
            PlayerInventory deltaInventory = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();

            bool somethingChanged = false;
            foreach (int eventId in Params.EventIds)
            {
                bool eventChanged = HandleEvent(eventId, playerInventory, deltaInventory);
                somethingChanged |= eventChanged;
            }

            // Writes are skipped when no counter moved, for example when marking events that are
            // already started and done.
            if (somethingChanged)
            {
                LocalPlayerInventoryPersister.Write(playerInventory);
                LocalPlayerInventoryDeltaPersister.Write(deltaInventory);
            }
        }

        private bool HandleEvent(int eventId, PlayerInventory playerInventory, PlayerInventory playerInventoryDelta)
        {
            EventConfiguration eventConfiguration = ScheduledEventsUtility.FindEventConfiguration(eventId);
            // An id without a configuration is skipped and counts as unchanged.
            if (eventConfiguration == null)
            {
                return false;
            }

            // The progress entry is fetched, or added to the inventory, before either flag is
            // checked.
            EventProgress eventProgress = GetOrCreateEventProgress(playerInventory, eventId);

            bool somethingChanged = Params.ClearInsteadOfSet ? SetFlagsForClear(eventId, playerInventoryDelta, eventProgress) : SetFlagsForMark(eventId, playerInventoryDelta, eventProgress);
            
            return somethingChanged;
        }

        private bool SetFlagsForClear(int eventId, PlayerInventory playerInventoryDelta, EventProgress eventProgress)
        {
            bool somethingChanged = false;
            // Clearing adds the negative of the old count to the delta, so the delta matches the
            // change. Example: Started 3 becomes 0 and the delta's Started drops by 3. A delta
            // entry is created only when a counter changes.
            if (Params.MarkAsStarted && eventProgress.Started > 0)
            {
                int startedChange = -eventProgress.Started;
                eventProgress.Started = 0;

                EventProgress deltaProgress = GetOrCreateEventProgress(playerInventoryDelta, eventId);
                deltaProgress.Started += startedChange;

                somethingChanged = true;
            }
            if (Params.MarkAsDone && eventProgress.Done > 0)
            {
                int doneChange = -eventProgress.Done;
                eventProgress.Done = 0;

                EventProgress deltaProgress = GetOrCreateEventProgress(playerInventoryDelta, eventId);
                deltaProgress.Done += doneChange;

                somethingChanged = true;
            }

            return somethingChanged;
        }

        private bool SetFlagsForMark(int eventId, PlayerInventory playerInventoryDelta, EventProgress eventProgress)
        {
            bool somethingChanged = false;
            // Marking raises a counter only when it is zero or below, and only by one, so marking
            // twice changes nothing. Example: Started 0 becomes 1 and the delta's Started rises by
            // 1, while Started 2 is left alone.
            if (Params.MarkAsStarted && eventProgress.Started <= 0)
            {
                eventProgress.Started++;

                EventProgress deltaProgress = GetOrCreateEventProgress(playerInventoryDelta, eventId);
                deltaProgress.Started++;

                somethingChanged = true;
            }
            if (Params.MarkAsDone && eventProgress.Done <= 0)
            {
                eventProgress.Done++;

                EventProgress deltaProgress = GetOrCreateEventProgress(playerInventoryDelta, eventId);
                deltaProgress.Done++;

                somethingChanged = true;
            }

            return somethingChanged;
        }

        /// <summary>
        /// Creates the Events dictionary and the entry for the id when either is absent, keyed by
        /// the id's decimal string. The returned object is the stored one, so changes to it land in
        /// the inventory.
        /// </summary>
        private static EventProgress GetOrCreateEventProgress(PlayerInventory playerInventory, int eventId)
        {
            //setup the events
            Dictionary<string, EventProgress> playerInvEvents = playerInventory.Events ?? (playerInventory.Events = new Dictionary<string, EventProgress>());
            string eventIdString = eventId.ToString();
            var eventProgress = playerInvEvents.ContainsKey(eventIdString) ? playerInvEvents[eventIdString] : (playerInvEvents[eventIdString] = new EventProgress());

            return eventProgress;
        }

    }
}
