using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.UI {
    /// <summary>
    /// A panel is itself an item, so it can be nested in another panel; its layout height is its
    /// content height and its attach transform is its content panel.
    /// </summary>
    public class FancyPanel : FancyPanelItem, FancyPanelItemChangeListener, FancyPanelItemHolder, FancyPanelLayoutReceiver {
        private FancyPanelItemChangeListener ContentChangeListener;
        private FancyPanelLayoutProvider LayoutProvider;
        /// <summary>
        /// This is a struct field, so the dirty flags and visible bounds are changed in place
        /// through the field and never through a copy.
        /// </summary>
        [CanBeNull] private FancyPanelContentState ContentPanelState;
        [CanBeNull] private RectTransform ContentPanel;
        [CanBeNull] private RectTransform BottomContentPanel;
        [CanBeNull] private RectTransform TopContentPanel;

        /// <summary>
        /// Each panel has its own database, but handle ids come from one static counter, so ids
        /// never collide across panels.
        /// </summary>
        private readonly FancyPanelDatabase Database;
        // The sort order is the order of all of our content panels, which is our layout order
        private readonly List<FancyPanel> SubContentPanels = new List<FancyPanel>();
        // Also, for when we're searching for a subpanel and we happen to have a handle
        private readonly Dictionary<int, FancyPanel> HandleIdToSubContentPanel = new Dictionary<int, FancyPanel>();

        /*
         * Sets of all objects and their visibilities
         * To do the set operations we want, note the following algebraic identities:
         * - A + A = A
         * - A - A = 0
         * - A + B - A = B + A - B
         * 
         * along with the convenient fact that set union and set subtraction commute, so you can reorder terms in parentheses
         */
        private readonly HashSet<int> NotVisibleHandleIdSet = new HashSet<int>();
        private readonly HashSet<int> VisibleHandleIdSet = new HashSet<int>();
        private readonly HashSet<int> VisibleHandleIdsAwaitingLayout = new HashSet<int>();

        public FancyPanel() {
            Database = new FancyPanelDatabase(new FancyPanelStaticItemHandleGenerator());
            ContentPanelState = new FancyPanelContentState {
                LayoutStateDirty=true,
                UnityLayoutDirty=true,
                VisibilityDirty=true,
            };
        }

        /// <summary>
        /// Static scratch sets are shared by every panel; they are only valid within one
        /// UpdateChildVisibility call, and this relies on all panels being updated on one thread.
        /// </summary>
        private static readonly HashSet<int> ScratchNewVisibilitySet = new HashSet<int>();
        private static readonly HashSet<int> ScratchDeltaVisibleSet = new HashSet<int>();
        private static readonly HashSet<int> ScratchDeltaNotVisibleSet = new HashSet<int>();

        public static FancyPanel CreateSubPanelWithGameObject(string panelGameObjectName) {
            var contentPanel = CreateContentPanel(panelGameObjectName);
            var subPanel = new FancyPanel();
            subPanel.SetContentPanel(contentPanel);
            return subPanel;
        }
        private static RectTransform CreateContentPanel(string panelGameObjectName) {
            var panelGameObject = new GameObject(panelGameObjectName, typeof(RectTransform));
            var panelTransform = panelGameObject.GetComponent<RectTransform>();
            // Anchored to the top edge and stretched horizontally, with the pivot at the top left,
            // so positive layout offsets run downward from the top.
            panelTransform.anchorMin = new Vector2(0, 1);
            panelTransform.anchorMax = new Vector2(1, 1);
            panelTransform.pivot = new Vector2(0, 1);
            // In Unity, (0, 0) extends the width/height by the anchor, so this just copies the anchor dimensions (0 stretch in width, set in height)
            panelTransform.sizeDelta = Vector2.zero;
            return panelTransform;
        }
        /// <summary>
        /// Both layer panels are created once and reparented to each new content panel; the top
        /// layer is parented last so it draws above the bottom layer.
        /// </summary>
        public void SetContentPanel(RectTransform contentPanel) {
            ContentPanel = contentPanel;
            if(TopContentPanel == null) {
                TopContentPanel = CreateContentPanel("TopContentPanel");
            }
            if(BottomContentPanel == null) {
                BottomContentPanel = CreateContentPanel("BottomContentPanel");
            }
            BottomContentPanel.SetParent(ContentPanel, false);
            TopContentPanel.SetParent(ContentPanel, false);
        }
        public void SetContentChangeListener(FancyPanelItemChangeListener changeListener) {
            ContentChangeListener = changeListener;
        }
        public void SetLayoutProvider(FancyPanelLayoutProvider layoutProvider) {
            LayoutProvider = layoutProvider;
            // Throws if called before SetContentPanel is never needed here, since the constructor
            // always sets ContentPanelState.
            ContentPanelState.LayoutStateDirty = true;
        }
        /// <summary>
        /// The item gets this panel as its listener before OnAddedToPanel, so it can report a size
        /// change during that call.
        /// </summary>
        public FancyPanelItemHandle AddItem(FancyPanelItem item) {
            var newHandle = Database.AddNewItem(item);
            item.SetContentChangeListener(this);
            item.OnAddedToPanel();
            ContentPanelState.LayoutStateDirty = true;
            ContentPanelState.VisibilityDirty = true;
            return newHandle;
        }
        /// <summary>
        /// Throws from the dictionary lookup if the handle is not in this panel; the attached
        /// transform is not detached here.
        /// </summary>
        public void RemoveItem(FancyPanelItemHandle itemHandle) {
            var item = Database.GetItem(itemHandle);
            item.OnRemovedFromPanel();
            item.SetContentChangeListener(null);
            Database.RemoveItem(itemHandle);
            if(HandleIdToSubContentPanel.ContainsKey(itemHandle.Id)) {
                SubContentPanels.Remove(HandleIdToSubContentPanel[itemHandle.Id]);
                HandleIdToSubContentPanel.Remove(itemHandle.Id);
            }
            ContentPanelState.LayoutStateDirty = true;
            ContentPanelState.VisibilityDirty = true;
        }
        public void SortLayoutOrder(IComparer<FancyPanelItemHandle> sorter) {
            Database.SortLayoutOrder(sorter);
            ContentPanelState.LayoutStateDirty = true;
        }
        public void ReverseRenderOrder() {
            Database.ReverseRenderOrder();
            ContentPanelState.RenderOrderDirty = true;
        }

        /// <summary>
        /// Handles are copied first because RemoveItem mutates the layout order list being walked.
        /// </summary>
        public void Clear() {
            var handles = new List<FancyPanelItemHandle>();
            handles.AddRange(Database.GetHandlesInLayoutOrder());
            foreach(var handle in handles) {
                RemoveItem(handle);
            }
        }

        // FancyPanelLayoutReceiver API
        public Vector2 GetLayoutOffsetOfChild(FancyPanelItemHandle itemHandle) {
            // Do we have it
            var item = FindItem(itemHandle);
            if(item != null) {
                var setChildState = Database.GetChildState(itemHandle);
                return setChildState.LayoutState.LayoutOffset;
            }

            // Look in subpanels
            foreach(var kvp in HandleIdToSubContentPanel) {
                var subPanelHandleId = kvp.Key;
                var subPanel = kvp.Value;
                var childItemInSubTree = subPanel.FindItemInSelfOrSubPanels(itemHandle);
                if(childItemInSubTree != null) {
                    // Found it, get the sub panel handle
                    var subPanelHandle = new FancyPanelItemHandle(subPanelHandleId);
                    var childSetState = Database.GetChildState(subPanelHandle);
                    var parentOffset = childSetState.LayoutState.LayoutOffset;
                    var subOffset = subPanel.GetLayoutOffsetOfChild(itemHandle);
                    return parentOffset + subOffset;
                }
            }
            // Nothing found, no offset we could reasonably give
            return Vector2.zero;
        }

        [CanBeNull]
        public FancyPanelItem FindItem(FancyPanelItemHandle itemHandle) {
            return Database.FindItem(itemHandle);
        }

        [CanBeNull]
        public FancyPanelItem FindItemInSelfOrSubPanels(FancyPanelItemHandle itemHandle) {
            var item = FindItem(itemHandle);
            if(item != null) {
                return item;
            }
            foreach(var subPanel in SubContentPanels) {
                var subItem = subPanel.FindItemInSelfOrSubPanels(itemHandle);
                if(subItem != null) {
                    return subItem;
                }
            }
            return null;
        }

        [NotNull]
        public FancyPanelItem GetItem(FancyPanelItemHandle itemHandle) {
            return Database.GetItem(itemHandle);
        }

        public List<FancyPanelItemHandle> GetAllItems() {
            return new List<FancyPanelItemHandle>( Database.GetHandlesInLayoutOrder() );
        }

        /// <summary>
        /// Throws on a duplicate handle id; the sub panel is also a normal item, so it gets laid
        /// out and made visible like any other.
        /// </summary>
        public FancyPanelItemHandle AddContentPanel(FancyPanel subPanel) {
            var newHandle = AddItem(subPanel);

            HandleIdToSubContentPanel.Add(newHandle.Id, subPanel);
            SubContentPanels.Add(subPanel);
            return newHandle;
        }

        public FancyPanel FindContentPanel(FancyPanelItemHandle itemHandle) {
            return itemHandle != null && HandleIdToSubContentPanel.ContainsKey(itemHandle.Id) ? HandleIdToSubContentPanel[itemHandle.Id] : null;
        }

        public void OnAddedToPanel() { } // Don't really need to do anything right now
        public void OnRemovedFromPanel() { } // Nothing to do right now

        public void OnVisibilityStateChanged(FancyPanelItemVisibility visibleState) {
            ContentPanelState.VisibilityDirty = true;
            ContentPanelState.Visibility = visibleState;
        }

        public void OnVisibleAreaChanged(float topVisiblePoint, float bottomVisiblePoint) {
            ContentPanelState.VisibilityDirty = true;
            ContentPanelState.TopVisiblePoint = topVisiblePoint;
            ContentPanelState.BottomVisiblePoint = bottomVisiblePoint;
        }

        public void SizeChanged(FancyPanelItem item) {
            ContentPanelState.LayoutStateDirty = true;
            ContentPanelState.UnityLayoutDirty = true;
        }

        public void ObjectAvailabilityChanged(FancyPanelItem item, bool newAvailability) {
            var handle = Database.FindHandle(item);
            if(handle == null) {
                return;
            }
            var childState = Database.GetChildState(handle);
            // Becoming available leaves the attached flag alone; the awaiting list makes the next
            // FinalizeLayout reattach a visible item.
            if(!newAvailability) {
                // Unavailable items become detached
                childState.GameObjectAttached = false;
            }
            // If something visible became unavailable, we'll need to do unity layout until it becomes available
            // (Only works because we never make anything visible without doing unity layout when we otherwise would)
            if(childState.Visibility == FancyPanelItemVisibility.Visible) {
                VisibleHandleIdsAwaitingLayout.Add(handle.Id);
            }
        }

        /// <summary>
        /// Sub panels go first so their heights are final before this panel lays them out; a height
        /// change there marks this panel dirty through SizeChanged.
        /// </summary>
        private void FinalizeJustLayout() {
            FinalizeJustLayoutOnSubPanels();
            if(ContentPanelState.LayoutStateDirty) {
                // Layout state doesn't need us to do anything if we're currently invisible, either because we're invisible by ancestors or because we forced everything to be invisible, so don't early return because of that
                UpdateLayoutState();
                ContentPanelState.LayoutStateDirty = false;
            }
        }

        /// <summary>
        /// Order matters: layout sets offsets, visibility reads them, Unity layout attaches and
        /// positions, then render order reorders attached transforms, and sub panels run last with
        /// the visible area this pass gave them.
        /// </summary>
        public void FinalizeLayout() {
            // Update our layout state for result if our items need it
            FinalizeJustLayout();
            // Update our children, their layouts, their visibility, and their attach, where necessary
            // Unity's dirty checking will take care of whether we did anything that we didn't need to
            if(ContentPanelState.VisibilityDirty) {
                UpdateChildVisibility();
                ContentPanelState.VisibilityDirty = false;
            }
            // Items still lacking a transform stay in the awaiting list, so Unity layout reruns on
            // every pass until they attach.
            if(ContentPanelState.UnityLayoutDirty || VisibleHandleIdsAwaitingLayout.Count > 0) {
                UpdateUnityLayout();
                ContentPanelState.UnityLayoutDirty = false;
            }
            // If potentially changed render ordering, change it
            if(ContentPanelState.RenderOrderDirty) {
                UpdateItemAttachOrder();
                ContentPanelState.RenderOrderDirty = false;
            }
            FinalizeEverythingOnSubPanels();
        }

        private void FinalizeEverythingOnSubPanels() {
            foreach(var contentPanel in SubContentPanels) {
                contentPanel.FinalizeLayout();
            }
        }

        private void FinalizeJustLayoutOnSubPanels() {
            foreach(var contentPanel in SubContentPanels) {
                contentPanel.FinalizeJustLayout();
            }
        }

        /// <summary>
        /// Needs a layout provider and a change listener; with no parent listener set, a height
        /// change throws.
        /// </summary>
        public void UpdateLayoutState() {
            // Layout state just cares about the layout offsets and the height
            var oldHeight = ContentPanelState.ContentPanelHeight;
            // This generates a list of the offsets of our children that we can fill out
            var layoutResult = LayoutProvider.ProvideLayout(Database.GetHandlesInLayoutOrder(), this, this);
            // With that, we can update our height
            ContentPanelState.ContentPanelHeight = layoutResult.MinimumPanelHeight;

            // We can have to do a unity layout from our cause
            ContentPanelState.UnityLayoutDirty = ContentPanelState.UnityLayoutDirty || layoutResult.LayoutChanged;
            // Offsets or child heights may have moved, so visibility must be recomputed
            ContentPanelState.VisibilityDirty = true;
            // And update our height for our parents, if needed
            if(Math.Abs(oldHeight - layoutResult.MinimumPanelHeight) > 0.0001f) {
                ContentChangeListener.SizeChanged(this);
            }
        }

        private void UpdateChildVisibility() {
            ScratchNewVisibilitySet.Clear();
            var orderedHandles = Database.GetHandlesInLayoutOrder();
            for(int handleIndex = 0; handleIndex < orderedHandles.Count; ++handleIndex) {
                var handle = orderedHandles[handleIndex];
                var item = Database.GetItem(handle);
                var childState = Database.GetChildState(handle);

                FancyPanelItemVisibility newVisibility;

                // Location
                float topInItem = 0;
                float bottomInItem = 0;

                // Offsets grow downward, so the bottom is the top plus height; an item at 100 with
                // height 50 spans 100 to 150.
                var locationTop = childState.LayoutState.LayoutOffset.y;
                var itemHeight = item.GetLayoutHeight();
                var locationBottom = locationTop + itemHeight;

                // Update visibility by being visible unless we're in an invisible section, which is true iff we're not overlapping with our layout bounding box of the visible region 
                if(childState.ForceVisible) {
                    newVisibility = FancyPanelItemVisibility.Visible;
                    // Not clear why we'd do this, but we don't dynamically update, and the item is visible
                    topInItem = 0;
                    bottomInItem = itemHeight;
                } else if(ContentPanelState.Visibility == FancyPanelItemVisibility.NotVisible) {
                    newVisibility = FancyPanelItemVisibility.NotVisible;
                } else {
                    // Touching edges count as visible, since the comparisons are strict.
                    bool tooFarAbove = locationBottom < ContentPanelState.TopVisiblePoint;
                    bool tooFarBelow = locationTop > ContentPanelState.BottomVisiblePoint;
                    bool invisibleVertically = tooFarBelow || tooFarAbove;
                    if(invisibleVertically) {
                        newVisibility = FancyPanelItemVisibility.NotVisible;
                    } else {
                        newVisibility = FancyPanelItemVisibility.Visible;

                        // Now, check if the top or bottom of our bounds actually appear in the visible area
                        // If they don't, the layout location for that edge would be our visible position, which is above/below our visible boundary, so do that
                        bool topVisible = ContentPanelState.TopVisiblePoint <= locationTop;
                        bool bottomVisible = ContentPanelState.BottomVisiblePoint >= locationBottom;

                        // Example: visible area 120 to 400, item at 100 with height 50: top in
                        // item is 20 and bottom in item is 50, both relative to the item's top.
                        topInItem = topVisible ? 0 : (ContentPanelState.TopVisiblePoint - locationTop);
                        bottomInItem = bottomVisible ? itemHeight : (ContentPanelState.BottomVisiblePoint - locationTop);
                    }

                }

                // Update the child visibility state and send change notification, if so
                childState.Visibility = newVisibility;
                if(newVisibility == FancyPanelItemVisibility.Visible) {
                    // Update our handle id lists
                    ScratchNewVisibilitySet.Add(handle.Id);
                    // And notify of visible area change
                    item.OnVisibleAreaChanged(topInItem, bottomInItem);
                }
            }

            // OK, changed children and visibility, update
            // Visble = New Visible - Old Visible
            ScratchDeltaVisibleSet.Clear();
            ScratchDeltaVisibleSet.UnionWith(ScratchNewVisibilitySet);
            ScratchDeltaVisibleSet.ExceptWith(VisibleHandleIdSet);
            // Not Visible = All - New Visible - Old Not Visible
            ScratchDeltaNotVisibleSet.Clear();
            // Removed items are only dropped from the stored sets when they are in neither delta,
            // so stale ids can remain in them.
            ScratchDeltaNotVisibleSet.UnionWith( Database.GetAllHandleIdSet() );
            ScratchDeltaNotVisibleSet.ExceptWith(ScratchNewVisibilitySet);
            ScratchDeltaNotVisibleSet.ExceptWith(NotVisibleHandleIdSet);

            // Update both sets
            NotVisibleHandleIdSet.UnionWith(ScratchDeltaNotVisibleSet);
            NotVisibleHandleIdSet.ExceptWith(ScratchDeltaVisibleSet);
            VisibleHandleIdSet.UnionWith(ScratchDeltaVisibleSet);
            VisibleHandleIdSet.ExceptWith(ScratchDeltaNotVisibleSet);

            // Finally, actually tell the items they're now visible or not when they changed to/away-from it
            foreach(var id in ScratchDeltaNotVisibleSet) {
                Database.GetItem(id).OnVisibilityStateChanged(FancyPanelItemVisibility.NotVisible);
            }
            foreach(var id in ScratchDeltaVisibleSet) {
                Database.GetItem(id).OnVisibilityStateChanged(FancyPanelItemVisibility.Visible);
            }
        }

        private void UpdateUnityLayout() {
            var newPanelHeight = new Vector2(0, ContentPanelState.ContentPanelHeight);
            // Width 0 keeps the stretch anchor's width, and y sets the height, as in
            // CreateContentPanel.
            ContentPanel.sizeDelta = newPanelHeight;
            // Set the height of our layer panels to match our own height
            BottomContentPanel.sizeDelta = newPanelHeight;
            // For performance reasons, we try to avoid using the top layer if we don't need it
            // Also, keep in mind that we need to track items we want but lack on a layout awaiting list to make sure we try to layout after someone comes back
            var renderedOnTop = Database.GetHandlesRenderedOnTop();
            var renderedOnTopCount = renderedOnTop.Count;
            if(renderedOnTopCount > 0) {
                // The top layer's height is only updated while something uses it, so it can keep a
                // stale height.
                TopContentPanel.sizeDelta = newPanelHeight;
            }

            var sortOrder = Database.GetHandlesInLayoutOrder();
            for(var handleIndex = 0; handleIndex < sortOrder.Count; ++handleIndex) {
                var handle = sortOrder[handleIndex];
                var childState = Database.GetChildState(handle);
                var mustPresentOnTop = renderedOnTop.Contains(handle);

                var item = Database.GetItem(handle);
                var transformToAttach = item.GetTransformForAttach();

                if(transformToAttach != null) {
                    var parentPanel = mustPresentOnTop ? TopContentPanel : BottomContentPanel;
                    // Reparenting only happens on first attach or a layer switch, which avoids
                    // needless hierarchy changes.
                    if(!childState.GameObjectAttached || mustPresentOnTop != childState.AttachedToTopLayer) {
                        transformToAttach.SetParent(parentPanel, false);
                        childState.GameObjectAttached = true;
                        childState.AttachedToTopLayer = mustPresentOnTop;
                    }

                    // Unity does a weird layout thing where up in Unity is not top in Unity, even when your rect is just normally positioned and you're not using pixelPerfect
                    // So, manually position, which requires actually jumping through hoops that makes no sense
                    // We compute from the top because that's where we'll want to add space for cards at the bottom
                    PositionSoTopAlignsWith(ContentPanel, transformToAttach, childState.LayoutState.LayoutOffset);

                    // Don't redo layout
                    childState.LayoutState.LayoutDirty = false;
                    // Not awaiting layout any more, if we are
                    VisibleHandleIdsAwaitingLayout.Remove(handle.Id);
                } else {
                    if(childState.Visibility == FancyPanelItemVisibility.Visible) {
                        VisibleHandleIdsAwaitingLayout.Add(handle.Id);
                    }
                }
            }
        }

        private void UpdateItemAttachOrder() {
            var renderOrderList = Database.GetHandlesInRenderOrder();
            for(int orderItemIndex = 0; orderItemIndex < renderOrderList.Count; ++orderItemIndex) {
                var handle = renderOrderList[orderItemIndex];
                var childState = Database.GetChildState(handle);
                // Skips items that were never attached; reordering only changes sibling order
                // within each layer panel.
                if(!childState.GameObjectAttached) {
                    continue; // We haven't been attached, so we don't have a transform to reorder
                }
                var item = Database.GetItem(handle);
                var transformToAttach = item.GetTransformForAttach();
                transformToAttach.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Sets anchoredPosition so the child's top edge sits targetLocation.y below the parent's
        /// top. Example: parent height 500, child anchor max y 0.5, pivot y 0.5, height 100: -50 +
        /// 250 - 30 = 170 for a target of 30.
        /// </summary>
        private static void PositionSoTopAlignsWith(RectTransform parentTransform, RectTransform transformToAttach, Vector2 targetLocation) {
            // The height of our parent is the full height, so the difference between the top anchor and the bottom anchors of our parent is excess height above us
            float parentHeight = parentTransform.rect.height;
            float proportionOfParentAboveAnchor = (1 - transformToAttach.anchorMax.y);
            float parentHeightAboveAnchor = proportionOfParentAboveAnchor * parentHeight;

            // Our height is our height, so the distance between our pivot and our top boundary, px-wise, is our height above the pivot
            float proportionOfHeightAbovePivot = (transformToAttach.pivot.y - 1);
            float heightAbovePivot = proportionOfHeightAbovePivot * transformToAttach.sizeDelta.y;

            var locationToPosition = heightAbovePivot + parentHeightAboveAnchor - targetLocation.y;

            transformToAttach.anchoredPosition = new Vector2(targetLocation.x, locationToPosition);
        }

        public float GetLayoutHeight() {
            return ContentPanelState.ContentPanelHeight;
        }
        /// <summary>
        /// Returns whether the offset has changed since the last Unity layout cleared it, not only
        /// in this call.
        /// </summary>
        public bool SetLayoutOffset(FancyPanelItemHandle itemHandle, Vector2 newLayoutOffset) {
            var childState = Database.GetChildState(itemHandle);
            childState.LayoutState.LayoutOffset = newLayoutOffset;
            return childState.LayoutState.LayoutDirty;
        }
        public void SetForceVisible(FancyPanelItemHandle itemHandle, bool newForceVisible) {
            var childState = Database.GetChildState(itemHandle);
            if(childState.ForceVisible != newForceVisible) {
                childState.ForceVisible = newForceVisible;
                ContentPanelState.VisibilityDirty = true;
            }
        }
        /// <summary>
        /// Changing the layer needs a Unity layout pass to reparent; adding an item already on top
        /// returns false and changes nothing.
        /// </summary>
        public void SetRenderOnTop(FancyPanelItemHandle itemHandle, bool onTop) {
            var itemOrderChanged = Database.SetRenderOnTop(itemHandle, onTop);
            if(itemOrderChanged) {
                ContentPanelState.UnityLayoutDirty = true;
            }
        }
        public void RenderLast(FancyPanelItemHandle itemHandle) {
            Database.SetRenderLast(itemHandle);
            ContentPanelState.RenderOrderDirty = true;
        }
        public RectTransform GetTransformForAttach() {
            return ContentPanel;
        }

        private struct FancyPanelContentState {
            public bool LayoutStateDirty;
            public bool UnityLayoutDirty;
            public bool RenderOrderDirty;
            public float ContentPanelHeight;

            public bool VisibilityDirty;
            public FancyPanelItemVisibility Visibility;
            public float TopVisiblePoint;
            public float BottomVisiblePoint;
        }
    }

    public class FancyPanelChildState {
        public FancyPanelChildLayoutState LayoutState;
        public FancyPanelItemVisibility Visibility;
        public bool ForceVisible;
        public bool GameObjectAttached;
        public bool AttachedToTopLayer;
    }

    public class FancyPanelChildLayoutState {
        // This is dirty if the layout offset is different from what it was when it was last cleared
        public bool LayoutDirty;
        // This is just internal state - you set the property LayoutOffset, and it handles this
        // Need to do this so it's still dirty even if I reorder it back, since it matters that it is visually reordered
        private Vector2 BackingLayoutOffset = Vector2.zero;
        public Vector2 LayoutOffset {
            get {
                return BackingLayoutOffset;
            }
            set {
                // Dirty stays set until Unity layout clears it, so moving away and back within one
                // pass still counts as changed.
                var distance = BackingLayoutOffset - value;
                var changed = Math.Abs(distance.x) > .0001f || Math.Abs(distance.y) > .0001f;
                BackingLayoutOffset = value;
                LayoutDirty = LayoutDirty || changed;
            }
        }
    }

    // This class does data management:
    // - ownership/liveness of a set of items
    // - handles of those items
    // - per-item child state (layout, visibility, attachment)
    public class FancyPanelDatabase {
        private readonly FancyPanelItemHandleGenerator HandleGenerator;
        protected readonly List<FancyPanelItemHandle> LayoutOrder = new List<FancyPanelItemHandle>();
        protected readonly List<FancyPanelItemHandle> RenderOrder = new List<FancyPanelItemHandle>();
        protected readonly HashSet<FancyPanelItemHandle> RenderOnTopSet = new HashSet<FancyPanelItemHandle>();
        protected readonly Dictionary<int, FancyPanelItem> HandleIdToItem = new Dictionary<int, FancyPanelItem>();
        protected readonly Dictionary<FancyPanelItem, FancyPanelItemHandle> ItemToHandle = new Dictionary<FancyPanelItem, FancyPanelItemHandle>();
        protected readonly Dictionary<int, FancyPanelChildState> HandleIdToState = new Dictionary<int, FancyPanelChildState>();
        protected readonly HashSet<int> AllHandleIdSet = new HashSet<int>();

        public FancyPanelDatabase(FancyPanelItemHandleGenerator handleGenerator) {
            HandleGenerator = handleGenerator;
        }

        public FancyPanelItemHandle AddNewItem(FancyPanelItem item) {
            var newHandle = HandleGenerator.GetNewHandle();
            var newItemId = newHandle.Id;

            HandleIdToItem.Add(newItemId, item);
            ItemToHandle.Add(item, newHandle);
            AllHandleIdSet.Add(newItemId);

            var newItemState = CreateNewItemState();
            HandleIdToState.Add(newItemId, newItemState);

            LayoutOrder.Add(newHandle);
            RenderOrder.Add(newHandle);
            return newHandle;
        }

        public void RemoveItem(FancyPanelItemHandle itemHandle) {
            // Removing an unknown handle throws instead of failing silently.
            if (!HandleIdToItem.ContainsKey(itemHandle.Id)) {
                throw new Exception(string.Format("Couldn't find item in FancyPanelDatabase with handle id {0}!", itemHandle.Id));
            }

            LayoutOrder.Remove(itemHandle);
            RenderOrder.Remove(itemHandle);
            RenderOnTopSet.Remove(itemHandle);

            var item = HandleIdToItem[itemHandle.Id];
            HandleIdToItem.Remove(itemHandle.Id);
            ItemToHandle.Remove(item);
            HandleIdToState.Remove(itemHandle.Id);
            AllHandleIdSet.Remove(itemHandle.Id);
        }

        private static FancyPanelChildState CreateNewItemState() {
            var newLayoutState = new FancyPanelChildLayoutState {
                LayoutDirty = true,
            };
            var newChildState = new FancyPanelChildState {
                LayoutState = newLayoutState,
                Visibility = FancyPanelItemVisibility.Unknown,
            };
            return newChildState;
        }

        public FancyPanelItem FindItem(FancyPanelItemHandle itemHandle) {
            return HandleIdToItem.ContainsKey(itemHandle.Id) ? HandleIdToItem[itemHandle.Id] : null;
        }
        public FancyPanelItem GetItem(FancyPanelItemHandle itemHandle) {
            return HandleIdToItem[itemHandle.Id];
        }
        public FancyPanelItem GetItem(int itemHandleId) {
            return HandleIdToItem[itemHandleId];
        }

        public FancyPanelItemHandle FindHandle(FancyPanelItem item) {
            return ItemToHandle.ContainsKey(item) ? ItemToHandle[item] : null;
        }

        public FancyPanelChildState GetChildState(FancyPanelItemHandle handle) {
            return HandleIdToState[handle.Id];
        }

        public List<FancyPanelItemHandle> GetHandlesInLayoutOrder() {
            return LayoutOrder;
        }

        public HashSet<FancyPanelItemHandle> GetHandlesRenderedOnTop() {
            return RenderOnTopSet;
        }

        public List<FancyPanelItemHandle> GetHandlesInRenderOrder() {
            return RenderOrder;
        }

        public HashSet<int> GetAllHandleIdSet() {
            return AllHandleIdSet;
        }

        public void SetRenderLast(FancyPanelItemHandle itemHandle) {
            var index = RenderOrder.IndexOf (itemHandle);
            if (index >= 0) {
                RenderOrder.RemoveAt (index);
                RenderOrder.Add (itemHandle);
            }
        }
        public bool SetRenderOnTop(FancyPanelItemHandle itemHandle, bool renderOnTop) {
            // Returns true only when the set actually changed.
            return renderOnTop ? RenderOnTopSet.Add(itemHandle) : RenderOnTopSet.Remove(itemHandle);
        }
        public void ReverseRenderOrder() {
            RenderOrder.Reverse();
        }
        public void SortLayoutOrder(IComparer<FancyPanelItemHandle> sorter) {
            LayoutOrder.Sort(sorter);
        }
    }
}
