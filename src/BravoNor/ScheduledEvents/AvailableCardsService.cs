/*
 * Decides which cards count as available while a feature toggle hides the cards of scheduled
 * events that have not started. With the toggle off, the full card list is returned and every
 * single-card check passes. With it on, the card ids of future events form an exclusion set:
 * GetAllCards adds every other card, and IsCardAvailable returns false for any card a future event
 * uses.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Utilities;

namespace BravoNor.ScheduledEvents
{
    public class AvailableCardsService
    {
        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }
        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }
        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        /// <summary>
        /// The caller supplies the list to fill. On the hiding path, cards are appended without
        /// clearing it first.
        /// </summary>
        public void GetAllCards(List<CardData> cards)
        {
            if (!HideFutureEventCards())
            {
                CardDataProvider.GetAllCards(cards);
                return;
            }
            
            AddNonFutureEventCards(cards);
        }

        private void AddNonFutureEventCards(ICollection<CardData> cards)
        {
            List<int> allCardIds = new List<int>();
            CardDataProvider.GetAllCardIds(allCardIds);

            // Built once per call as a set, so each card id is checked without rescanning the
            // event list.
            HashSet<int> futureEventCardIds = GetFutureEventCardIds();

            foreach (int cardId in allCardIds)
            {
                if ( ! futureEventCardIds.Contains(cardId))
                {
                    cards.Add(CardDataProvider.GetCardData(cardId));
                }
            }
        }

        private bool HideFutureEventCards()
        {
            return ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HideFutureEventCards);
        }

        private HashSet<int> GetFutureEventCardIds()
        {
            List<EventConfiguration> futureEvents = ScheduledEventsUtility.GetEventsThatHaveNotStarted();

            HashSet<int> uniqueFutureEventCardIds = new HashSet<int>();
            foreach (EventConfiguration futureEvent in futureEvents)
            {
                // Several future events may share a card, and the set keeps one copy. For example,
                // two events with card 1001 give {1001}.
                if ( ! uniqueFutureEventCardIds.Contains(futureEvent.Card))
                {
                    uniqueFutureEventCardIds.Add(futureEvent.Card);
                }
            }

            return uniqueFutureEventCardIds;
        }

        /// <summary>
        /// Same rule as GetAllCards, for a single id: it scans the future events directly instead
        /// of building a set.
        /// </summary>
        public bool IsCardAvailable(int cardId)
        {
            if ( ! ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HideFutureEventCards))
            {
                return true;
            }
                
            List<EventConfiguration> futureEvents = ScheduledEventsUtility.GetEventsThatHaveNotStarted();
            foreach (EventConfiguration futureEvent in futureEvents)
            {
                if (futureEvent.Card == cardId)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
