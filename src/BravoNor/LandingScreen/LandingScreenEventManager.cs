/*
 * Keeps a queue of landing screen events sorted by SortOrder and runs them one at a time. Each
 * FireNextEvent call first removes the event started by the previous call, then starts the event
 * now at the head of the queue. The two static TopHudConfig instances differ only in
 * DisallowInteraction.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.LandingScreen
{
    public class LandingScreenEventManager
    {
        /// <summary>
        /// The event most recently started; it stays at the head of Events until the next
        /// FireNextEvent removes it.
        /// </summary>
        private LandingScreenEvent CurrentEvent;
        private readonly List<LandingScreenEvent> Events = new List<LandingScreenEvent>();

        public void ClearEvents()
        {
            Events.Clear();
        }

        public void QueueEvent(LandingScreenEvent landingScreenEvent)
        {
            Events.Add(landingScreenEvent);
            // Re-sorts the whole list on every add. List.Sort is not stable, so events with equal
            // SortOrder may not keep their insertion order.
            Events.Sort(CompareByPriority);
        }

        public List<LandingScreenEvent> GetQueuedEvents()
        {
            // Returns the live list, so a caller that modifies it modifies the queue itself.
            return Events;
        }

        /// <summary>
        /// Load the next event in the queue and fire it.
        /// </summary>
        public virtual void FireNextEvent()
        {
            // Clean up what is already running
            if (CurrentEvent != null)
            {
                // If ClearEvents ran in the meantime, Remove finds nothing and just returns false.
                CompleteEvent(CurrentEvent);
                CurrentEvent = null;
            }

            // Start up the next event
            if (Events.Count == 0)
            {
                return;
            }

            // The started event stays in the list until the next call, so GetQueuedEvents still
            // includes it while it runs. Example: with A(1) and B(2) queued, the first call starts
            // A, the second removes A and starts B, and the third removes B and returns.
            CurrentEvent = Events[0];

            if(CurrentEvent.OnStartAction != null)
            {
                CurrentEvent.OnStartAction();
            }
        }

        private void CompleteEvent(LandingScreenEvent landingEvent)
        {
            Events.Remove(landingEvent);
        }

        private int CompareByPriority(LandingScreenEvent event1, LandingScreenEvent event2)
        {
            // Ascending order, so a lower SortOrder fires first.
            return event1.SortOrder.CompareTo(event2.SortOrder);
        }

        /// <summary>
        /// Static mutable instance shared by every user; changing one of its fields affects all
        /// later uses.
        /// </summary>
        public static UI.TopHudConfig InteractableTopHudConfig = new UI.TopHudConfig()
        {
            DisallowInteraction = false,
            ShowChatIcon = true,
            ShowGemCount = true,
            ShowQuestsMarker = true,
            ShowSettingsButton = true,
            ShowFreeGemsButton = true,
            InitialSettingsTab = SettingsScreen.SettingsTab.Help
        };

        public static UI.TopHudConfig NonInteractableTopHudConfig = new UI.TopHudConfig()
        {
            DisallowInteraction = true,
            ShowChatIcon = true,
            ShowGemCount = true,
            ShowQuestsMarker = true,
            ShowSettingsButton = true,
            ShowFreeGemsButton = true,
            InitialSettingsTab = SettingsScreen.SettingsTab.Help
        };
    }
}
