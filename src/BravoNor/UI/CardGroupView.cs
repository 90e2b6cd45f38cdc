/*
 * Builds and manages a grid of collection card items inside a sub-panel that CreateCardGroupView
 * makes, fitting it with a column layout provider and registering the view as the panel's
 * content-change listener. AddCard wraps each configuration in a card frame item, adds it to the
 * panel and records a CardHolder in CardsInLayoutOrder. That list backs the handle lookups, index
 * queries, counts and sorting. Tap and button-tap signals from each item are re-dispatched through
 * the public signals, together with this group and the item's panel handle. Sort reorders the list
 * by card id, then has the panel reorder its layout to match each handle's position in the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class CardGroupView : MonoBehaviour, FancyPanelItemChangeListener
    {
        private const float CARD_ASPECT_RATIO = 1.428571f;
        public FancyPanel FancyPanel;
        public CardCollectionPanelView ParentPanel;
        public int Columns;
        public int ColumnSpacing;
        public int RowSpacing;
        public bool AddGutter;
        public Vector2 CardSize;
    
        /// <summary>
        /// Each signal passes this group as its first argument, followed by the card's panel
        /// handle.
        /// </summary>
        public Signal<CardGroupView, FancyPanelItemHandle> OnCardTapped = new Signal<CardGroupView, FancyPanelItemHandle>();
        public Signal<CardGroupView, FancyPanelItemHandle> OnCardLongPress = new Signal<CardGroupView, FancyPanelItemHandle>();
        public Signal<CardGroupView, FancyPanelItemHandle, CollectionCardButtonUnderlayView.ButtonStyleType> OnCardButtonTapped = new Signal<CardGroupView, FancyPanelItemHandle, CollectionCardButtonUnderlayView.ButtonStyleType>();

        private CollectionCardFrameViewPool CardPool;   
        private RectTransform RectTransform;
        /// <summary>
        /// Holds one CardHolder per added card. Its order is the order Sort hands to the panel, and
        /// index-based queries read it directly. Handle lookups are linear scans that compare
        /// handles with Equals.
        /// </summary>
        private readonly List<CardHolder> CardsInLayoutOrder = new List<CardHolder>();

        private void Awake()
        {
            RectTransform = GetComponent<RectTransform>();
        }

        /// <summary>
        /// columnWidth is the full width of a grid column, including the spacing. The card itself
        /// is made columnSpacing narrower.
        /// </summary>
        public static CardGroupView CreateCardGroupView(CardCollectionPanelView parent, CollectionCardFrameViewPool cardPool, int columns, float columnWidth, int columnSpacing, int rowSpacing, bool addGutter)
        {
            FancyPanel fancyPanel = FancyPanel.CreateSubPanelWithGameObject("CardGroup");
            RectTransform transform = fancyPanel.GetTransformForAttach();
            GameObject gameObject = transform.gameObject;

            CardGroupView cardGroupView = gameObject.AddComponent<CardGroupView>();

            cardGroupView.Columns = columns;
            cardGroupView.ColumnSpacing = columnSpacing;
            cardGroupView.RowSpacing = rowSpacing;
            cardGroupView.AddGutter = addGutter;
            cardGroupView.ParentPanel = parent;
            cardGroupView.FancyPanel = fancyPanel;
            cardGroupView.CardPool = cardPool;
            // Example: columnWidth 150 and columnSpacing 10 give a card width of 140 and a height
            // of 140 / 1.428571, about 98.
            float widthForCardItself = columnWidth - columnSpacing;
            cardGroupView.CardSize = new Vector2(widthForCardItself, widthForCardItself / CARD_ASPECT_RATIO);

            // Only the full column width goes to the layout provider, so the horizontal gap
            // between cards comes from each card being narrower than its column. rowSpacing
            // becomes the row padding.
            fancyPanel.SetLayoutProvider(new FancyPanelColumnLayoutProvider()
            {
                NumColumns = columns,
                RowPadding = rowSpacing,
                ColumnWidth = columnWidth
            });
            // With this registration the panel calls SizeChanged and ObjectAvailabilityChanged on
            // this view.
            fancyPanel.SetContentChangeListener(cardGroupView);
            return cardGroupView;
  
        }
  
        private void HandleCardTapped(CardHolder card)
        {
            OnCardTapped.Dispatch(this, card.CardItemHandle);
        }

        private void HandleCardLongPress(CardHolder card)
        {
            OnCardLongPress.Dispatch(this, card.CardItemHandle);
        }

        private void HandleCardButtonTapped(CardHolder card, CollectionCardButtonUnderlayView.ButtonStyleType buttonId)
        {
            OnCardButtonTapped.Dispatch(this, card.CardItemHandle, buttonId);
        }

        public FancyPanelItemHandle AddCard(CollectionCardFrameViewConfiguration config, int cardId)
        {
            // Overwrites the id on the caller's config object. For example, cardId 42 gives
            // "card_42".
            config.AutomationFindableId = string.Format("card_{0}", cardId);
            FancyPanelCollectionCardFrameItem cardItem = new FancyPanelCollectionCardFrameItem(config, CardPool, CalcCardSize());
            // The handle comes from FancyPanel.AddItem, so the item is already in the panel before
            // its listeners are attached.
            CardHolder newCardHolder = new CardHolder
            {
                CardItem = cardItem,
                CardId = cardId,
                CardItemHandle = this.FancyPanel.AddItem(cardItem)
            };
            // The lambdas capture this card's holder, so each tap dispatches the handle of the
            // card that raised it.
            cardItem.OnCardTappedSignal.AddListener((() => HandleCardTapped(newCardHolder)));
            cardItem.OnCardButtonTappedSignal.AddListener((buttonId => HandleCardButtonTapped(newCardHolder, buttonId)));
            CardsInLayoutOrder.Add(newCardHolder);
            return newCardHolder.CardItemHandle;
        }

        public void Sort(IComparer<int> sorter)
        {   
            // The order comes from comparing card ids only. List.Sort is not stable, so cards with
            // equal ids may swap places.
            CardsInLayoutOrder.Sort(((x, y) => SortSomeCards(sorter, x, y)));
            // The sorter compares panel handles by their index in the list that has just been
            // sorted. It scans the list twice for every comparison.
            FancyPanelLayoutSorter panelSorter = new FancyPanelLayoutSorter(CardsInLayoutOrder);
            this.FancyPanel.SortLayoutOrder(panelSorter);
        }

        private int SortSomeCards(IComparer<int> sorter, CardHolder x, CardHolder y)
        {
            return sorter.Compare(x.CardId, y.CardId);
        }

        public int GetCardCount()
        {
            return CardsInLayoutOrder.Count;
        }

        public bool IsCardViewVisible(FancyPanelItemHandle cardViewId)
        {
            // The ownership check comes first so that a handle from another group returns false,
            // rather than dereferencing a null holder.
            return OwnsCard(cardViewId) && this.FindCardHolder(cardViewId).CardItem.GetBoundView() != null;
        }

        public FancyPanelItemHandle GetCardHandleByIndex(int index)
        {
            // Throws ArgumentOutOfRangeException unless 0 <= index < GetCardCount().
            return CardsInLayoutOrder[index].CardItemHandle;
        }

        public int GetCardIndexByHandle(FancyPanelItemHandle cardHandle)
        {
            // Returns -1 when the handle does not belong to this group.
            return CardsInLayoutOrder.FindIndex((arg => arg.CardItemHandle.Equals(cardHandle)));
        }

        public void PopCardToFront(FancyPanelItemHandle cardHandle)
        {
            // Handles that belong to another group are ignored.
            if (!OwnsCard(cardHandle)){
                
                return;
            }
                FancyPanel.SetRenderOnTop(cardHandle, true);
        }

        public void ClearCardsInFront()
        {
            foreach (CardHolder cardInLayoutOrder in CardsInLayoutOrder)
            {
                this.FancyPanel.SetRenderOnTop(cardInLayoutOrder.CardItemHandle, false);
            }
        }

        public CollectionCardFrameViewConfiguration GetViewConfiguration(FancyPanelItemHandle cardHandle)
        {
            // Precondition: the handle must belong to this group. The getter and setters below
            // have no ownership check, and FindCardHolder returns null for an unknown handle.
            return this.FindCardHolder(cardHandle).CardItem.Data;
        }

        public void SetViewConfiguration(FancyPanelItemHandle cardHandle, CollectionCardFrameViewConfiguration viewConfig)
        {
            CardHolder cardHolder = this.FindCardHolder(cardHandle);
            cardHolder.CardItem.Data = viewConfig;
            // Replacing Data alone is not enough here; ApplyAdapter is called after every change
            // to the item's data.
            cardHolder.CardItem.ApplyAdapter();
        }

        public void SetHidden(FancyPanelItemHandle cardHandle, bool hidden)
        {
            CardHolder cardHolder = this.FindCardHolder(cardHandle);
            // Returns early when the flag is unchanged, which skips the ApplyAdapter call.
            if (cardHolder.CardItem.Data.Hidden == hidden){
                return;
            }
            cardHolder.CardItem.Data.Hidden = hidden;
            cardHolder.CardItem.ApplyAdapter();
        }

        public void SetForceDisabled(FancyPanelItemHandle cardHandle, bool forceDisable)
        {
            CardHolder cardHolder = this.FindCardHolder(cardHandle);
            if (cardHolder.CardItem.Data.GameObjectDisabled == forceDisable)
                return;
            
            cardHolder.CardItem.Data.GameObjectDisabled = forceDisable;
            cardHolder.CardItem.ApplyAdapter();
        }

        public CollectionCardFrameView GetCardFrameView(FancyPanelItemHandle cardHandle)
        {
            // Returns null for an unowned handle, or when the item currently has no bound view.
            return this.OwnsCard(cardHandle) ? this.FindCardHolder(cardHandle).CardItem.GetBoundView() : null;
        }

        private int GetRowCount()
        {
            // Ceiling division. For example, 7 cards in 3 columns gives 6 / 3 + 1 = 3 rows, 6
            // cards gives 5 / 3 + 1 = 2, and 0 cards gives 0.
            return this.CardsInLayoutOrder.Count > 0 ? (this.CardsInLayoutOrder.Count - 1) / this.Columns + 1 : 0;
        }

        public void CollapseAllButtonUnderlays()
        {
            for (int index = 0; index < this.CardsInLayoutOrder.Count; ++index)
            {
                CardHolder cardHolder = this.CardsInLayoutOrder[index];
                // Cards with no bound view are skipped, since there is no underlay to collapse.
                CollectionCardFrameView collectionCardFrameView = this.GetCardFrameView(cardHolder.CardItemHandle);
                if (collectionCardFrameView != null){
                    collectionCardFrameView.SetButtonUnderlayVisibility(false);
                }
            }
            // After the underlays close, the render-on-top flag is cleared on every card, not just
            // on the popped ones.
            ClearCardsInFront();
        }

        public void ClearAllCardViews()
        {
            foreach (CardHolder cardInLayoutOrder in CardsInLayoutOrder)
            {
                this.FancyPanel.RemoveItem(cardInLayoutOrder.CardItemHandle);
            }
            // The list is cleared only after every handle has been removed from the panel, so the
            // loop never iterates a list that is changing.
            CardsInLayoutOrder.Clear();
        }

        public List<FancyPanelItemHandle> GetAllCardHandles()
        {
            List<FancyPanelItemHandle> fancyPanelItemHandleList = new List<FancyPanelItemHandle>(this.CardsInLayoutOrder.Count);
            for (int index = 0; index < this.CardsInLayoutOrder.Count; ++index)
            {
                CardHolder cardHolder = this.CardsInLayoutOrder[index];
                fancyPanelItemHandleList.Add(cardHolder.CardItemHandle);
            }
            return fancyPanelItemHandleList;
        }

        public void RemoveCard(FancyPanelItemHandle cardHandle)
        {
            CardHolder cardHolder = this.FindCardHolder(cardHandle);
            // Unknown handles are tolerated here, unlike in the configuration setters.
            if (cardHolder == null)
                return;
            this.CardsInLayoutOrder.Remove(cardHolder);
            this.FancyPanel.RemoveItem(cardHolder.CardItemHandle);
        }

        public void SizeChanged(FancyPanelItem item)
        {
            // Any item size change makes the whole parent panel lay out again.
            ParentPanel.ForceLayout();
        }

        public void ObjectAvailabilityChanged(FancyPanelItem item, bool newAvailability)
        {
        }

        private class CardHolder
        {
            public int CardId;
            public FancyPanelCollectionCardFrameItem CardItem;
            public FancyPanelItemHandle CardItemHandle;
        }

        private class FancyPanelLayoutSorter : IComparer<FancyPanelItemHandle>
        {
            /// <summary>
            /// Holds a reference to the group's own list, not a copy, so comparisons use the list's
            /// order at the time they are called.
            /// </summary>
            private readonly List<CardHolder> CardsInLayoutOrder;

            public FancyPanelLayoutSorter(List<CardHolder> cardsInLayoutOrder)
            {
                CardsInLayoutOrder = cardsInLayoutOrder;
            }

            public int Compare(FancyPanelItemHandle x, FancyPanelItemHandle y)
            {
                // A handle that is not in the list gets index -1, which places it before all
                // listed cards.
                int xIdx = CardsInLayoutOrder.FindIndex((arg => arg.CardItemHandle.Equals(x)));
                int yIdx = CardsInLayoutOrder.FindIndex((arg => arg.CardItemHandle.Equals(y)));
                return xIdx.CompareTo(yIdx);
            }
        }

        private bool OwnsCard(FancyPanelItemHandle cardHandle)
        {
            return CardsInLayoutOrder.FindIndex(arg => arg.CardItemHandle.Equals(cardHandle)) >= 0;
        }


        private CardHolder FindCardHolder(FancyPanelItemHandle cardHandle)
        {
            return CardsInLayoutOrder.Find(arg => arg.CardItemHandle.Equals(cardHandle));
        }

        private float GetParentWidth()
        {
            return ((RectTransform)RectTransform.parent).rect.width;
        }

        private Vector2 CalcCardSize()
        {
            return CardSize;
        }
    }

}
