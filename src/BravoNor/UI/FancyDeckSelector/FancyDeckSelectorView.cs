/*
 * Scrollable deck selector built on FancyScrollRectView. Callers add hero headers, column-based
 * widget groups and spacers, then fill the groups with deck widgets. Headers and deck widgets come
 * from two delegate-based poolers created in Awake, which hide returned objects, reactivate
 * revived ones and report new instances through OnPooledObjectCreated. Awake also adds an
 * interaction catcher to the scroll rect, so the start of a scroll and background taps become
 * signals. Group handles are kept so that HideAllButtonPanels can collapse every widget's button
 * panel.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.UI.FancyDeckSelector
{
    /// <summary>
    /// Pairs the handle the panel returned for an added item with the item itself, so callers can
    /// find the item later by handle or edit its data directly.
    /// </summary>
    public class FancyDeckSelectorAddedItem<T>
    {
        public FancyPanelItemHandle Handle;
        public T Item;
    }
    
    public class FancyDeckSelectorView : MonoBehaviour
    {
        [Header("Plumbing")]
        public FancyDeckWidgetView DeckWidgetPrefab;
        public FancyDeckSelectorHeaderView HeaderPrefab;
        public FancyScrollRectView ScrollRect;

        /// <summary>
        /// Both poolers are created in Awake, and the add methods depend on them, so nothing should
        /// be added before Awake runs.
        /// </summary>
        private DelegateBasedFancyPanelPooler DeckWidgetPooler;
        private DelegateBasedFancyPanelPooler HeaderPooler;

        [Header("Styling")]
        public int DeckWidgetColumns;

        // Outgoing Signals
        public Signal OnUserStartedScrolling = new Signal();
        public Signal OnUserTappedOutsidePanel = new Signal();
        public Signal<RectTransform> OnPooledObjectCreated = new Signal<RectTransform>();

        // Non-Core Data
        private readonly System.Collections.Generic.List<FancyPanelItemHandle> DeckWidgetGroups = new System.Collections.Generic.List<FancyPanelItemHandle>();

        public void Awake()
        {
            DeckWidgetPooler = new DelegateBasedFancyPanelPooler((RectTransform)DeckWidgetPrefab.transform, HandlePooledObjectCreated, HandlePooledObjectReturned, HandlePooledObjectRevived);
            HeaderPooler = new DelegateBasedFancyPanelPooler((RectTransform)HeaderPrefab.transform, HandlePooledObjectCreated, HandlePooledObjectReturned, HandlePooledObjectRevived);

            // The catcher is added at runtime to the scroll rect's GameObject. Its scroll-begin
            // and tap events are rebroadcast as signals without the pointer data.
            ScrollerInteractionCatcher catcher = ScrollRect.ScrollRect.gameObject.AddComponent<ScrollerInteractionCatcher>();
            catcher.OnScrollBegin.AddListener(HandleUserStartedScrolling);
            catcher.OnTapped.AddListener(HandleUserTappedOutsidePanel);
        }

        private void HandleUserStartedScrolling(PointerEventData obj)
        {
            OnUserStartedScrolling.Dispatch();
        }

        private void HandleUserTappedOutsidePanel(PointerEventData obj)
        {
            OnUserTappedOutsidePanel.Dispatch();
        }

        public FancyDeckSelectorAddedItem<FancyDeckSelectorHeaderItem> AddHeader(FancyDeckSelectorHeaderData headerData)
        {
            FancyDeckSelectorHeaderItem item = new FancyDeckSelectorHeaderItem(headerData, HeaderPooler);
            // The header becomes a top-level scroll item, separate from any widget group.
            FancyPanelItemHandle handle = ScrollRect.AddItem(item);

            return new FancyDeckSelectorAddedItem<FancyDeckSelectorHeaderItem>
            {
                Handle = handle,
                Item = item
            };
        }

        public FancyPanelItemHandle AddDeckWidgetGroup()
        {
            FancyPanel innerContainer = FancyPanel.CreateSubPanelWithGameObject("DeckWidgetGroup");
            // Columns split the viewport width evenly. For example, a 900-unit viewport with 3
            // columns gives 300 units per column.
            innerContainer.SetLayoutProvider(new FancyPanelColumnLayoutProvider
            {
                ColumnWidth = ScrollRect.ScrollRect.viewport.rect.width/DeckWidgetColumns,
                NumColumns = DeckWidgetColumns
            });

            FancyPanelItemHandle handle = ScrollRect.AddPanel(innerContainer);
            DeckWidgetGroups.Add(handle);
            return handle;
        }
        
        public FancyDeckSelectorAddedItem<FancyDeckWidgetItem> AddDeckWidgetItem(FancyDeckWidgetData deckWidgetData, FancyPanelItemHandle groupHandle)
        {
            FancyPanel groupPanel = ScrollRect.FindContentPanel(groupHandle);
            // Returns null when the handle does not resolve to a content panel, so callers must
            // check the result before using Handle or Item.
            if (groupPanel == null)
            {
                return null;
            }
            FancyDeckWidgetItem deckItem = new FancyDeckWidgetItem(deckWidgetData, DeckWidgetPooler);
            FancyPanelItemHandle deckItemHandle = groupPanel.AddItem(deckItem);

            return new FancyDeckSelectorAddedItem<FancyDeckWidgetItem>
            {
                Handle = deckItemHandle,
                Item = deckItem
            };
        }

        public void AddSpacer(float height)
        {
            // Spacers are top-level items of fixed height, such as the screen's BottomSpacerAmount
            // padding.
            ScrollRect.AddItem(new FancyPanelSpacerItem(height));
        }

        public void HideAllButtonPanels()
        {
            foreach (FancyPanelItemHandle groupHandle in DeckWidgetGroups)
            {
                FancyPanel groupPanel = ScrollRect.FindContentPanel(groupHandle);
                System.Collections.Generic.List<FancyPanelItemHandle> children = groupPanel.GetAllItems();
                foreach (FancyPanelItemHandle child in children)
                {
                    // The cast assumes every item in a group is a FancyDeckWidgetItem, which holds
                    // for groups filled through AddDeckWidgetItem.
                    FancyDeckWidgetItem deckItem = (FancyDeckWidgetItem)groupPanel.GetItem(child);
                    // Only widgets whose panel is showing are changed and re-adapted, so widgets
                    // that are already collapsed are not re-applied.
                    if (deckItem.Data.IsButtonPanelVisible)
                    {
                        deckItem.Data.IsButtonPanelVisible = false;
                        deckItem.ApplyAdapter();
                    }
                }
            }
        }

        private void HandlePooledObjectCreated(RectTransform obj)
        {
            OnPooledObjectCreated.Dispatch(obj);
        }

        private void HandlePooledObjectReturned(RectTransform obj)
        {
            // Returned pooled objects are only deactivated, and the revive handler turns them back
            // on when they are reused.
            obj.gameObject.SetActive(false);
        }

        private void HandlePooledObjectRevived(RectTransform obj)
        {
            obj.gameObject.SetActive(true);
        }
    }
}
