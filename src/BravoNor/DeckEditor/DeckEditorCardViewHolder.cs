/*
 * Tracks the card views the deck editor places through a CardScreenPanelManager and records each
 * view handle's card id and location. Adding or removing a view goes through the manager first and
 * then updates both maps, so the two maps always hold the same handles. SetCardViewUser must be
 * called before any other method.
 */
using System.Collections.Generic;
using BravoNor.UI;

namespace BravoNor.DeckEditor
{
    public class DeckEditorCardViewHolder
    {
        private CardScreenPanelManager CardScreenPanelManager;

        /// <summary>
        /// This map and CardHandlesToCardLocation hold the same keys, because Set and Remove always
        /// change both.
        /// </summary>
        private readonly Dictionary<FancyPanelItemHandle, int> CardHandlesToCardIds
            = new Dictionary<FancyPanelItemHandle, int>();

        private readonly Dictionary<FancyPanelItemHandle, CardLocation> CardHandlesToCardLocation
            = new Dictionary<FancyPanelItemHandle, CardLocation>();
        
        public void SetCardViewUser(CardScreenPanelManager cardScreenPanelManager)
            => this.CardScreenPanelManager = cardScreenPanelManager;

        public void Clear()
        {
            this.CardScreenPanelManager.ClearAllCardViews();
            CardHandlesToCardIds.Clear();
            CardHandlesToCardLocation.Clear();
        }

        public void Clear(CardLocation location)
        {
            // The manager returns the handles it cleared, and only those are dropped from both
            // maps; views in other locations stay tracked.
            var handles = this.CardScreenPanelManager.ClearCardViews(location);
            
            for (int i = 0; i < handles.Count; i++)
            {
                CardHandlesToCardIds.Remove(handles[i]);
                CardHandlesToCardLocation.Remove(handles[i]);
            }
        }

        public FancyPanelItemHandle AddView(int cardId, CollectionCardFrameViewConfiguration viewConfig,
            CardLocation cardLocation, int groupIndex)
        {
            var handle = this.CardScreenPanelManager.AddCardToLocation(cardId, viewConfig, cardLocation, groupIndex);
            Set(handle, cardId, cardLocation);
            return handle;
        }

        public void RemoveView(FancyPanelItemHandle cardHandle)
        {
            this.CardScreenPanelManager.RemoveCardView(cardHandle);
            Remove(cardHandle);
        }

        /// <summary>
        /// Checks only the id map, which is enough because both maps share keys.
        /// </summary>
        public bool HasHandle(FancyPanelItemHandle cardHandle)
        {
            return CardHandlesToCardIds.ContainsKey(cardHandle);
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an untracked handle, and
        /// GetLocation behaves the same way.
        /// </summary>
        public int GetCardId(FancyPanelItemHandle cardHandle)
        {
            return CardHandlesToCardIds[cardHandle];
        }

        public CardLocation GetLocation(FancyPanelItemHandle cardHandle)
        {
            return CardHandlesToCardLocation[cardHandle];
        }

        /// <summary>
        /// Scans every tracked view and returns the first handle, in dictionary enumeration order,
        /// whose id and location both match, or null if none does. When a card has several views in
        /// one location, which handle comes back is not fixed.
        /// </summary>
        public FancyPanelItemHandle FindHandleForCardIdInLocation(int cardId, CardLocation location)
        {
            foreach (var kvp in CardHandlesToCardIds)
            {
                var handle = kvp.Key;
                var compareCardId = kvp.Value;

                if (compareCardId == cardId)
                {
                    var storedLocation = CardHandlesToCardLocation[handle];
                    if (storedLocation == location)
                    {
                        return handle;
                    }
                }
            }
            return null;
        }

        private void Set(FancyPanelItemHandle cardHandle, int cardId, CardLocation cardLocation)
        {
            CardHandlesToCardIds[cardHandle] = cardId;
            CardHandlesToCardLocation[cardHandle] = cardLocation;
        }

        private void Remove(FancyPanelItemHandle cardHandle)
        {
            CardHandlesToCardIds.Remove(cardHandle);
            CardHandlesToCardLocation.Remove(cardHandle);
        }
    }
}
