/*
 * Drives the card and hero inspection overlay, a snap scroller with three panel slots (0 left, 1
 * centered and focused, 2 right) over the configured item list. Each config change or scroll
 * returns panels to a pool or moves them between slots, then takes pooled panels or loads prefabs
 * asynchronously for slots left empty. The focused item decides two things: the craft transaction
 * on CraftBroker behind the buy and sell buttons, and whether a hero mini store or quest panel is
 * shown. Scrolls, taps and dismissal first commit any pending craft, and all input is ignored
 * while a panel load, a craft request or a dismissal is under way.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.context.api;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using BravoNor.Common;
using BravoNor.Crafting;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Quests;
using BravoNor.Quests.HeroQuest;
using BravoNor.Store;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.CardInspection
{
    public class CardInspectionOverlayViewMediator : Mediator
    {
        private const string BUY_BUTTON_KEY  = "CRAFTING_CRAFT_BUTTON";
        private const string SELL_BUTTON_KEY = "CRAFTING_RECYCLE_BUTTON";
        private const string UNDO_BUTTON_KEY = "UNDO";

		[Inject]
        public CardInspectionOverlayView View { private get; set; }
        
        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { private get; set; }

        [Inject]
        public ObjectLifecycleManager ObjectLifecycleManager { private get; set; }

        [Inject]
        public ResourceCache ResourceCache { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        [Inject]
        public DismissCardInspectionSignal DismissCardInspectionSignal { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public CraftBroker CraftBroker { private get; set; }

        [Inject]
        public CraftingRequestSender CraftRequestSender { private get; set; }

        [Inject]
        public CraftTransactionStartedSignal CraftTransactionStartedSignal { private get; set; }

        [Inject]
        public PurchasableHeroDecider PurchasableHeroDecider { private get; set; }

        [Inject]
        public NonCashCurrencyStringFormatter NonCashCurrencyStringFormatter { private get; set; }

        [Inject]
        public LocalizationMapper LocalizedStrings { private get; set; }

        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public QuestPanelFactory QuestPanelFactory { private get; set; }

        [Inject]
        public QuestPanelViewArgFactory QuestPanelViewArgFactory { private get; set; }

        /// <summary>
        /// Holds panels taken out of the slots so later scrolls can reuse them instead of loading
        /// the prefab again. It is created in OnRegister from the view's attach point, so it is
        /// null before registration.
        /// </summary>
        private InspectionOverlayPanelPool UnusedPanelPool;

        /// <summary>
        /// Indexed by slot: 0 is the left neighbour, 1 the focused item and 2 the right neighbour.
        /// A slot stays null when there is no item for it or while its panel is still loading.
        /// </summary>
        private readonly RewardInspectionView[] ActivePanels = new RewardInspectionView[3];

        /// <summary>
        /// Number of prefab loads that have been started but have not yet produced a panel.
        /// InteractionAllowed requires it to be zero, so input is ignored until every slot that
        /// needs a panel has one.
        /// </summary>
        private int ActivePanelLoadRequests = 0;
        private int CurrentViewedIndex = 0;

        private bool Dismissed = false;
        /// <summary>
        /// True after the crafting container has been sent its intro trigger and before its outro
        /// trigger. UpdateCraftingUi compares against it so each trigger fires only once per
        /// transition.
        /// </summary>
        private bool CraftingShowing = false;

        public CardInspectionOverlayViewMediator()
        {
        }

        /// <summary>
        /// The pool is built before any handler can run, because HandleConfigChanged returns panels
        /// to it. State is reset here. If the view already has a config it is applied at once;
        /// otherwise the first ConfigurationChangedSignal applies it.
        /// </summary>
        public override void OnRegister()
        {
            UnusedPanelPool = new InspectionOverlayPanelPool(View.UnusedPanelAttachPoint);

            View.ConfigurationChangedSignal.AddListener(HandleConfigChanged);
            View.SnapScroller.ScrollLeftRequested.AddListener(HandleScrollLeftRequested);
            View.SnapScroller.ScrollRightRequested.AddListener(HandleScrollRightRequested);
            View.SnapScroller.Tapped.AddListener(HandleTapped);
            DismissCardInspectionSignal.AddListener(Dismiss);
            View.BuyButton.TapSignal.AddListener(HandleBuy);
            View.SellButton.TapSignal.AddListener(HandleSell);

            CraftingShowing = false;
            CurrentViewedIndex = 0;
            ActivePanelLoadRequests = 0;
            Dismissed = false;

            if (View.Config != null)
            {
                HandleConfigChanged(View.Config);
            }
        }

        public override void OnRemove()
        {
            View.ConfigurationChangedSignal.RemoveListener(HandleConfigChanged);
            View.SnapScroller.ScrollLeftRequested.RemoveListener(HandleScrollLeftRequested);
            View.SnapScroller.ScrollRightRequested.RemoveListener(HandleScrollRightRequested);
            View.SnapScroller.Tapped.RemoveListener(HandleTapped);
            DismissCardInspectionSignal.RemoveListener(Dismiss);
            View.BuyButton.TapSignal.RemoveListener(HandleBuy);
            View.SellButton.TapSignal.RemoveListener(HandleSell);

            // If we have an inflight craft request that gets ignored it could be a bad user experience
            // since it is unclear from the use's perspective what the effects of the request are.
            CraftRequestSender.IgnoreRequestResponse();
        }

        /// <summary>
        /// Rebuilds all three slots from scratch. Every current panel goes back to the pool, the
        /// viewed index jumps to the config's initial index, and a panel is requested for each
        /// non-null neighbour item. Crafting and store UI are then refreshed for the centre item,
        /// even if its panel is still loading.
        /// </summary>
        private void HandleConfigChanged(CardInspectionOverlayConfig config)
        {
            for (int panelIndex = 0; panelIndex < ActivePanels.Length; panelIndex++)
            {
                if (ActivePanels[panelIndex] != null)
                {
                    UnusedPanelPool.ReturnToPool(ActivePanels[panelIndex]);
                    ActivePanels[panelIndex] = null;
                }
            }

            CurrentViewedIndex = config.InitiallyViewedItemIndex;
            InspectionItem[] inspectedItems = GetInspectedItems(config, CurrentViewedIndex);
            for (int signedItemIndex = 0; signedItemIndex < inspectedItems.Length; signedItemIndex++)
            {
                InspectionItem item = inspectedItems[signedItemIndex];
                if (item == null)
                {
                    continue;
                }
                // The loop variable is copied so that each callback, which may run later after an
                // async load, attaches its panel to its own slot.
                int localPanelIndex = signedItemIndex;
                CreateInspectionPanel(item, (RewardInspectionView panel) => {
                    SetPanelContentsAndAttach(panel, item, localPanelIndex);
                });
            }

            UpdateCraftingUiForNewFocus(inspectedItems[1]);
            UpdateStoreUiForNewFocus(inspectedItems[1]);
        }

        /// <summary>
        /// Items that are neither a card nor a hero get no panel, and the callback is never called
        /// for them.
        /// </summary>
        private void CreateInspectionPanel(InspectionItem item, Action<RewardInspectionView> onCreated)
        {
            if (item.IsCard())
            {
                CreateCardInspectionPanel(onCreated);
            }
            else if (item.IsHero())
            {
                CreateHeroInspectionPanel(onCreated);
            }
        }

        /// <summary>
        /// A pooled panel is handed over synchronously. Otherwise the counter is raised before the
        /// async load and lowered in HandleCardInspectionPanelCreated, which blocks interaction in
        /// between.
        /// </summary>
        private void CreateCardInspectionPanel(Action<RewardInspectionView> onCreated)
        {
            CardInspectionPanelView cachedView = UnusedPanelPool.GetCardInspectionPanel();
            if (cachedView != null)
            {
                onCreated(cachedView);
                return;
            }

            ActivePanelLoadRequests++;
            ResourceCache.CacheResource(
                "Prefabs/UI/CardInspectionPanel",
                (string path, bool success) => {
                    HandleCardInspectionPanelResourceCached(path, success, onCreated); 
                });
        }

        /// <summary>
        /// A failed load throws inside the ResourceCache callback. If the view was destroyed during
        /// the load, no instance is made and onCreated is not called.
        /// </summary>
        private void HandleCardInspectionPanelResourceCached(string path, bool success, Action<RewardInspectionView> onCreated)
        {
            if (!success)
            {
                throw new Exception("Could not load Inspection Panel prefab @ " + path);
            }

            if (null == View)
            {
                // View was destroyed while resource was being loaded. No need to continue.
                return;
            }

            // The instance is first parented under the overlay's root object. SetAndAttachPanel
            // later moves it to its slot's attach point.
            CardInspectionPanelView inspectionPanel = ResourceCache.GetInstance<CardInspectionPanelView>(path, this.GameObjectInstantiator, View.gameObject);
            HandleCardInspectionPanelCreated(inspectionPanel, onCreated);
        }

        /// <summary>
        /// Panel setup runs only here, on freshly instantiated panels: the tap listener and audio
        /// type. Pooled panels keep what they were given when first created.
        /// </summary>
        private void HandleCardInspectionPanelCreated(CardInspectionPanelView panel, Action<RewardInspectionView> onCreated)
        {
            panel.TappedSignal.AddListener(HandleTapped);
            panel.AudioAuxType = global::SoundManager.AudioAuxType.Inspector;
            ActivePanelLoadRequests--;
            onCreated(panel);
        }

        /// <summary>
        /// Same flow as CreateCardInspectionPanel, using the hero panel type from the pool and the
        /// hero prefab.
        /// </summary>
        private void CreateHeroInspectionPanel(Action<RewardInspectionView> onCreated)
        {
            HeroInspectionPanelView cachedView = UnusedPanelPool.GetHeroInspectionPanel();
            if (cachedView != null)
            {
                onCreated(cachedView);
                return;
            }

            ActivePanelLoadRequests++;
            ResourceCache.CacheResource(
                "Prefabs/UI/HeroInspectionPanel",
                (string path, bool success) => {
                    HandleHeroInspectionPanelResourceCached(path, success, onCreated); 
                });
        }

        private void HandleHeroInspectionPanelResourceCached(string path, bool success, Action<RewardInspectionView> onCreated)
        {
            if (!success)
            {
                throw new Exception("Could not load Inspection Panel prefab @ " + path);
            }

            if (null == View)
            {
                // View was destroyed while resource was being loaded. No need to continue.
                return;
            }

            HeroInspectionPanelView inspectionPanel = ResourceCache.GetInstance<HeroInspectionPanelView>(path, this.GameObjectInstantiator, View.gameObject);
            HandleHeroInspectionPanelCreated(inspectionPanel, onCreated);
        }

        /// <summary>
        /// ShouldShowLockedMessageIfLocked is read from the config in force when the panel is first
        /// created.
        /// </summary>
        private void HandleHeroInspectionPanelCreated(HeroInspectionPanelView panel, Action<RewardInspectionView> onCreated)
        {
            panel.TappedSignal.AddListener(HandleTapped);
            panel.ShouldShowLockedMessageIfLocked = View.Config.LockUnownedHeroes;
            panel.AudioAuxType = global::SoundManager.AudioAuxType.Inspector;
            ActivePanelLoadRequests--;
            onCreated(panel);
        }

        /// <summary>
        /// Fills the panel from the item before attaching it, so the reveal animation plays with
        /// the right card or hero shown. The cast matches the panel type chosen by
        /// CreateInspectionPanel for the same item.
        /// </summary>
        private void SetPanelContentsAndAttach(RewardInspectionView panel, InspectionItem item, int panelIndex)
        {
            if (item.IsCard())
            {
                CardInspectionPanelView cardInspectionPanel = (CardInspectionPanelView)panel;
                cardInspectionPanel.SetInspectedCard(item.ToInspectionData());
                cardInspectionPanel.PlayFrameRevealAnimation();
            }
            else if (item.IsHero())
            {
                HeroInspectionPanelView heroInspectionPanel = (HeroInspectionPanelView)panel;
                heroInspectionPanel.SetInspectedHero(item.HeroId);
                heroInspectionPanel.PlayFrameRevealAnimation();
            }

            SetAndAttachPanel(panel, panelIndex);
        }

        /// <summary>
        /// Writes the panel into the slot array, reparents it to that slot's attach point and marks
        /// it focused only when it lands in slot 1.
        /// </summary>
        private void SetAndAttachPanel(RewardInspectionView panelView, int panelIndex)
        {
            ActivePanels[panelIndex] = panelView;

            GameObject attachPoint = GetAttachPointForPanel(panelIndex);
            AttachAndPositionPanel(panelView, attachPoint);

            bool isFocusedPanel = (panelIndex == 1);
            panelView.SetFocusedPanel(isFocusedPanel);
        }

        /// <summary>
        /// Parenting with worldPositionStays false makes the panel take its position from the
        /// attach point. Layer and sorting layer are copied so it renders with the scroller, and
        /// nothing happens when there is no attach point.
        /// </summary>
        private void AttachAndPositionPanel(RewardInspectionView panel, GameObject attachPoint)
        {
            if (attachPoint == null)
            {
                return;
            }

            panel.GetGameObject().transform.SetParent(attachPoint.transform, false);
            UIUtilities.SetLayerRecursively(panel.GetGameObject(), attachPoint.layer);
            UIUtilities.SetRendererSortingLayerFromCanvasCameraSetter(panel.GetGameObject(), attachPoint);
        }

        /// <summary>
        /// Returns the items for the left, centre and right slots around currentViewedIndex. An
        /// out-of-range neighbour is null unless wrapping is on; then it comes from the other end
        /// of the list. Example with 5 items: at index 0 without wrapping the result is [null,
        /// item0, item1]; with wrapping it is [item4, item0, item1]. With a single item and
        /// wrapping, all three slots hold item0.
        /// </summary>
        InspectionItem[] GetInspectedItems(CardInspectionOverlayConfig config, int currentViewedIndex)
        {
            InspectionItem[] inspectedItems = new InspectionItem[3];

            int lowIndex = currentViewedIndex - 1;
            int highIndex = currentViewedIndex + 1;

            if (ItemIndexInRange(currentViewedIndex))
            {
                inspectedItems[1] = config.ItemsToBeViewed[currentViewedIndex];
            }

            if (ItemIndexInRange(lowIndex))
            {
                inspectedItems[0] = config.ItemsToBeViewed[lowIndex];
            }
            else if(config.Wrapping)
            {
                lowIndex = WrapViewIndex(lowIndex);
                inspectedItems[0] = config.ItemsToBeViewed[lowIndex];
            }

            if (ItemIndexInRange(highIndex))
            {
                inspectedItems[2] = config.ItemsToBeViewed[highIndex];
            }
            else if (config.Wrapping)
            {
                highIndex = WrapViewIndex(highIndex);
                inspectedItems[2] = config.ItemsToBeViewed[highIndex];
            }

            return inspectedItems;
        }

        /// <summary>
        /// The bounds come from the view's current config.
        /// </summary>
        private bool ItemIndexInRange(int index)
        {
            return index >= 0 && index < View.Config.ItemsToBeViewed.Count;
        }

        /// <summary>
        /// A scroll-left gesture moves to the next item. The index check runs only after any
        /// pending craft has been committed, so a failed commit leaves the view where it is.
        /// </summary>
        private void HandleScrollLeftRequested()
        {
            if(!InteractionAllowed())
            {
                return;
            }

            CommitCraftThen(() =>
            {
                if (CanScrollToNext())
                {
                    ScrollToNext();
                }
            });
        }

        /// <summary>
        /// A scroll-right gesture moves to the previous item, with the same commit-first order as
        /// the left handler.
        /// </summary>
        private void HandleScrollRightRequested()
        {
            if (!InteractionAllowed())
            {
                return;
            }

            CommitCraftThen(() =>
            {
                if (CanScrollToPrev())
                {
                    ScrollToPrev();
                }
            });
        }

        /// <summary>
        /// A tap on the scroller or on any panel dismisses the overlay, after committing any
        /// pending craft.
        /// </summary>
        private void HandleTapped()
        {
            if (!InteractionAllowed())
            {
                return;
            }

            CommitCraftThen(() =>
            {
                Dismiss();
            });
        }

        /// <summary>
        /// If CraftBroker has uncommitted buys or sells, the action waits for the craft request:
        /// onSuccess runs only if it succeeds, and HandleError runs on failure. With nothing
        /// pending, the action runs at once.
        /// </summary>
        private void CommitCraftThen(Action onSuccess)
        {
            if (CraftBroker.NeedsCommit())
            {
                CraftRequestSender.SendCraftRequest(onSuccess, HandleError);
            }
            else
            {
                onSuccess();
            }
        }

        /// <summary>
        /// On a failed commit the local transaction is discarded and the buttons, labels and item
        /// count are redrawn from the reset broker state.
        /// </summary>
        private void HandleError()
        {
            CraftBroker.ResetCurrentTransaction();
            UpdateCraftingUi();
        }

        /// <summary>
        /// TryBuy only changes the broker's local transaction; nothing is sent until
        /// CommitCraftThen runs on the next scroll or tap. The frame animation plays only when the
        /// focused panel is a CraftableFrameView.
        /// </summary>
        private void HandleBuy()
        {
            if (!InteractionAllowed())
            {
                return;
            }

            CraftBroker.TryBuy();
            UpdateCraftingUi();
            if (ActivePanels[1] is CraftableFrameView)
            {
                (ActivePanels[1] as CraftableFrameView).PlayFrameBuyAnimation();
            }
            View.CraftingContainerAnimator.SetTrigger("BuyTrigger");
        }

        /// <summary>
        /// Mirrors HandleBuy: TrySell changes the local transaction, then the UI is refreshed and
        /// the sell animations play.
        /// </summary>
        private void HandleSell()
        {
            if (!InteractionAllowed())
            {
                return;
            }

            CraftBroker.TrySell();
            UpdateCraftingUi();
            if (ActivePanels[1] is CraftableFrameView)
            {
                (ActivePanels[1] as CraftableFrameView).PlayFrameSellAnimation();
            }
            View.CraftingContainerAnimator.SetTrigger("SellTrigger");
        }

        /// <summary>
        /// Redraws the crafting UI from CraftBroker's current transaction. Each button reads Undo
        /// when the net change already goes the other way. For example, after one sell the buy
        /// button says Undo, because buying would reverse that sell. The buy price is passed to the
        /// formatter negated, while the sell price is passed as is.
        /// </summary>
        private void UpdateCraftingUi()
        {
            // Don't know why this isn't in the conditional below but it makes the visual transitions happen properly
            if (ActivePanels[1] is CraftableFrameView)
            {
                (ActivePanels[1] as CraftableFrameView).SetItemCount(CraftBroker.PostTransactionQuantityOwned());
            }

            bool shouldShowCrafting = ShouldShowCrafting();
            if (shouldShowCrafting != CraftingShowing)
            {
                View.CraftingContainerAnimator.SetTrigger(shouldShowCrafting ? "IntroTrigger" : "OutroTrigger");
                CraftingShowing = shouldShowCrafting;
            }

            if (CraftingShowing)
            {
                CraftTransactionStartedSignal.Dispatch(CraftBroker.GetCardId());
                string buyKey = CraftBroker.IsNetSell() ? UNDO_BUTTON_KEY : BUY_BUTTON_KEY;
                string sellKey = CraftBroker.IsNetBuy() ? UNDO_BUTTON_KEY : SELL_BUTTON_KEY;
                string buyString = LocalizedStrings.TranslateString(buyKey);
                string sellString = LocalizedStrings.TranslateString(sellKey);
                View.SparkBalance.text = NonCashCurrencyStringFormatter.FormattedSparkCost(CraftBroker.GetSparkBalance(), false);
                View.BuyButton.interactable = CraftBroker.CanBuy();
                View.BuyButtonActionLabel.text = buyString;
                View.BuyButtonPriceLabel.text = NonCashCurrencyStringFormatter.FormattedSparkCost(-CraftBroker.GetBuyPrice(), 
                                                                                                  true);
                View.SellButton.interactable = CraftBroker.CanSell();
                View.SellButtonActionLabel.text = sellString;
                View.SellButtonPriceLabel.text = NonCashCurrencyStringFormatter.FormattedSparkCost(CraftBroker.GetSellPrice(), true);
            }
        }

        /// <summary>
        /// Crafting is hidden for items the broker cannot craft, when the config turns it off, and
        /// while a game is in progress.
        /// </summary>
        private bool ShouldShowCrafting()
        {
            return CraftBroker.IsCraftable() && View.Config.ShowCrafting && !GameConfig.IsGameInProgress;
        }

        /// <summary>
        /// Blocks input while panels are loading, after dismissal and while a craft request is in
        /// flight.
        /// </summary>
        private bool InteractionAllowed()
        {
            return ActivePanelLoadRequests == 0 && !Dismissed && !CraftRequestSender.IsSending;
        }

        /// <summary>
        /// Runs before the index moves forward. The left panel goes back to the pool, centre moves
        /// to left and right moves to centre. Slot 2 is left empty for
        /// HandleCurrentViewedIndexShifted to fill.
        /// </summary>
        private void CyclePanelsLeft()
        {
			RewardInspectionView returnPanel = ActivePanels[0];
			if(returnPanel != null)
            {
				UnusedPanelPool.ReturnToPool(returnPanel);
			}

            RewardInspectionView movedLeftPanel = ActivePanels[1];
			RewardInspectionView movedCenterPanel = ActivePanels[2];

            SetAndAttachPanel(movedLeftPanel, 0);
            SetAndAttachPanel(movedCenterPanel, 1);
			ActivePanels[2] = null;

		}

		/// <summary>
		/// Mirror of CyclePanelsLeft for moving back: the right panel is pooled, left moves to
		/// centre and centre moves to right, leaving slot 0 empty.
		/// </summary>
		private void CyclePanelsRight()
        {
			RewardInspectionView returnPanel = ActivePanels[2];
			if(returnPanel != null)
            {
				UnusedPanelPool.ReturnToPool(returnPanel);
			}


            RewardInspectionView movedLeftPanel = ActivePanels[0];
			RewardInspectionView movedCenterPanel = ActivePanels[1];

            SetAndAttachPanel(movedLeftPanel, 1);
            SetAndAttachPanel(movedCenterPanel, 2);
			ActivePanels[0] = null;
		}

        /// <summary>
        /// Folds any index back into the list by adding or subtracting the item count. For example,
        /// with 5 items, -1 becomes 4 and 6 becomes 1.
        /// </summary>
        private int WrapViewIndex(int index)
        {
            int itemCount = View.Config.ItemsToBeViewed.Count;
            while (index >= itemCount)
            {
                index -= itemCount;
            }
            while (index < 0)
            {
                index += itemCount;
            }
            return index;
        }

        /// <summary>
        /// Without wrapping, the last item has no next item. For example, with 4 items, scrolling
        /// forward is allowed only at indices 0 through 2.
        /// </summary>
        private bool CanScrollToNext()
        {
            if (View.Config.ItemsToBeViewed.Count < 2)
            {
                return false;
            }

            // Since you can scroll past the last item back to the zeroeth item, there are always more items
            if (View.Config.Wrapping)
            {
                return true;
            }

            return CurrentViewedIndex < View.Config.ItemsToBeViewed.Count - 1;
        }

        /// <summary>
        /// Slots are cycled before the index changes, and the new right neighbour (slot 2) is
        /// filled afterwards. WrapViewIndex is a no-op unless wrapping let the index pass the end.
        /// </summary>
        private void ScrollToNext()
        {
            CyclePanelsLeft();
            View.SnapScroller.ScrollLeft();
            CurrentViewedIndex = WrapViewIndex(CurrentViewedIndex + 1);

            HandleCurrentViewedIndexShifted(2);
        }

        /// <summary>
        /// A single item never scrolls. Without wrapping, index 0 has nothing before it.
        /// </summary>
        private bool CanScrollToPrev()
        {
			if(View.Config.ItemsToBeViewed.Count < 2)
            {
				return false;
			}
			
            // Since you can scroll past the zeroeth item back to the last item, there are always more items
			if(View.Config.Wrapping) {
				return true;
			}
				
			return CurrentViewedIndex > 0;
        }

        /// <summary>
        /// The index wraps from 0 to the last item when wrapping is on, and the newly revealed slot
        /// is the left one (slot 0).
        /// </summary>
        private void ScrollToPrev()
        {
            CyclePanelsRight();
            View.SnapScroller.ScrollRight();
            CurrentViewedIndex = WrapViewIndex(CurrentViewedIndex - 1);

            HandleCurrentViewedIndexShifted(0);
        }

        /// <summary>
        /// The empty slot's item is recomputed from the new index. If the item exists, filling
        /// waits for its panel, which may load asynchronously while interaction stays blocked.
        /// Otherwise filling runs at once with no panel.
        /// </summary>
        private void HandleCurrentViewedIndexShifted(int freshlyRevealedIndex)
        {
            InspectionItem[] inspectedItems = GetInspectedItems(View.Config, CurrentViewedIndex);
            if(inspectedItems[freshlyRevealedIndex] != null)
            {
                CreateInspectionPanel(inspectedItems[freshlyRevealedIndex], (RewardInspectionView panel) => 
                {
                    FillPanelsWithNewContentsAfterShift(freshlyRevealedIndex, panel);
                });
            }
            else
            {
                FillPanelsWithNewContentsAfterShift(freshlyRevealedIndex, null);
            }
        }

        /*
         * Within this method we'll look at the current start index and use the length of the items to view
         * to see if the current panels for the left, center and right panels are the objects/items we should
         * set them to.
         */
        private void FillPanelsWithNewContentsAfterShift(int freshlyRevealedIndex, RewardInspectionView freshlyCreatedPanel)
        {
            // Attaches the newly created panel, then calls SetInspectedItem on every slot that has
            // an item, which also resyncs the panels that were only moved between slots. The
            // reveal animation plays only for the new slot, and the arrows follow the new index.
            if(freshlyCreatedPanel != null)
            {
                SetAndAttachPanel(freshlyCreatedPanel, freshlyRevealedIndex);
            }

            InspectionItem[] inspectedItems = GetInspectedItems(View.Config, CurrentViewedIndex);
            for (int signedItemIndex = 0; signedItemIndex < inspectedItems.Length; signedItemIndex++)
            {
                if (inspectedItems[signedItemIndex] == null)
                {
                    continue;
                }
                ActivePanels[signedItemIndex].SetInspectedItem(inspectedItems[signedItemIndex]);
            }
			UpdateCraftingUiForNewFocus(inspectedItems[1]);
            UpdateStoreUiForNewFocus(inspectedItems[1]);

            if (inspectedItems[freshlyRevealedIndex] != null)
            {
                ActivePanels[freshlyRevealedIndex].PlayFrameRevealedAnimation();
            }

            View.UpdateArrowVisibility(CurrentViewedIndex);
        }

        /// <summary>
        /// Any focus other than a card clears the transaction, so the crafting UI hides for heroes
        /// and empty slots.
        /// </summary>
        private void UpdateCraftingUiForNewFocus(InspectionItem inspectionItem)
        {
            if (inspectionItem != null && inspectionItem.IsCard())
            {
                CraftBroker.StartCraftTransaction(inspectionItem.CardId);
            }
            else
            {
                CraftBroker.ClearTransaction();
            }

            UpdateCraftingUi();
        }

        /// <summary>
        /// Existing store and quest UI is always destroyed first, so a focus change never leaves
        /// the previous item's hero UI on screen.
        /// </summary>
        private void UpdateStoreUiForNewFocus(InspectionItem item)
        {
            CleanUpExistingUi();

            if (ShouldHideHeroStoreUi())
            {
                return;
            }

            CreateUiForItem(item);
        }

        /// <summary>
        /// Hero store UI needs both the HeroPurchase throttle to be enabled and the config to allow
        /// hero purchase.
        /// </summary>
        private bool ShouldHideHeroStoreUi()
        {
            return !ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroPurchase) || !View.Config.AllowHeroPurchase;
        }

        /// <summary>
        /// Destroys the mini store and quest panel built for the previous focus and clears their
        /// references on the view, so each focus change starts empty.
        /// </summary>
        private void CleanUpExistingUi()
        {
            if(View.HeroInspectionStore != null)
            {
                ObjectLifecycleManager.Destroy(View.HeroInspectionStore);
                View.HeroInspectionStore = null;
            }

            View.QuestPanelTopLevelUi.SetActive(false);
            if (View.QuestPanel != null)
            {
                ObjectLifecycleManager.Destroy(View.QuestPanel);
                View.QuestPanel = null;
            }
        }

        /// <summary>
        /// Only heroes get store UI. A purchasable hero gets a mini store. A hero that cannot be
        /// bought and is not owned gets the quest panel container, filled with the first available
        /// unlock quest if there is one. An owned hero gets nothing.
        /// </summary>
        private void CreateUiForItem(InspectionItem item)
        {
            if(item != null && item.IsHero())
            {
                if (PurchasableHeroDecider.CanPurchaseHero(item.HeroId))
                {
                    GameObject store = LoadStoreForHero(item.HeroId);
                    View.HeroInspectionStore = store;
                }
                else if (!PurchasableHeroDecider.HasHero(item.HeroId))
                {
                    View.QuestPanelTopLevelUi.SetActive(true);

                    List<string> availableQuests = FeatureUnlockUtils.GetFeatureUnlockAvailableQuests();
                    if (availableQuests.Count > 0)
                    {
                        string questId = availableQuests[0];
                        QuestPanelView questPanel = LoadQuestPanel(questId);

                        View.QuestPanel = questPanel.gameObject;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a quest panel inside the view's container and fills it with the quest's total
        /// progress, total goal and reward.
        /// </summary>
        private QuestPanelView LoadQuestPanel(string questId)
        {
            QuestPanelView panelView = QuestPanelFactory.Create(View.QuestPanelContainer.transform);

            int totalQuestProgress = QuestProgressUtils.GetTotalQuestProgress(questId);
            int totalQuestGoal = QuestDefinitionUtils.GetTotalQuestGoal(questId);

            QuestReward questReward = QuestProvider.GetQuestReward(questId);

            QuestPanelView.DataArgs dataArgs = QuestPanelViewArgFactory.CreateArgs(questId, false, totalQuestProgress, totalQuestGoal, questReward);

            panelView.PopulateData(dataArgs);

            return panelView;
        }

        /// <summary>
        /// The store is given a single offer, the one the view's hero pack mappings give for this
        /// hero.
        /// </summary>
        private GameObject LoadStoreForHero(string heroId)
        {
            MiniStoreView storeView = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(View.HeroInspectionStorePrefab, View.gameObject).GetComponent<MiniStoreView>();
            storeView.Config = new MiniStoreRequestConfig
            {
                OfferIds = new List<string> { View.HeroPackMappings.FindOfferForHero(heroId) }
            };

            return storeView.gameObject;
        }

        /// <summary>
        /// Sets Dismissed first so no further input is handled, and removes the listener so a
        /// repeated signal cannot run this again. With no focused panel the overlay is popped at
        /// once. Otherwise every panel plays its hide animation, and the overlay is popped only
        /// when the centre panel's animation finishes.
        /// </summary>
        private void Dismiss()
        {
            Dismissed = true;
            ScreenLoader.PopScreenByName("CardColorDescriptionScreen");
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance("UI_CloseInspectionView"));
            DismissCardInspectionSignal.RemoveListener(Dismiss);

            if (CraftingShowing)
            {
                View.CraftingContainerAnimator.SetTrigger("OutroTrigger");
            }

            if (ActivePanels[1] == null)
            {
                ScreenLoader.PopScreenByName("CardInspectionOverlay");
                return;
            }
            
            for (int i = 0; i < ActivePanels.Length; i++)
            {
                if (ActivePanels[i] == null)
                {
                    continue;
                }

                if (i == 1)
                {
                    ActivePanels[i].PlayFrameHideAnimation(HandleFadedOut);
                }
                else
                {
                    ActivePanels[i].PlayFrameHideAnimation(() => {});
                }
            }
        }

        private void HandleFadedOut()
        {
            ScreenLoader.PopScreenByName("CardInspectionOverlay");
        }

        /// <summary>
        /// Maps slot 0, 1 and 2 to the scroller's left, centre and right attach points. It returns
        /// null for any other index or once the view is gone, and AttachAndPositionPanel then skips
        /// reparenting.
        /// </summary>
        GameObject GetAttachPointForPanel(int panelIndex)
        {
            if (null == View)
            {
                return null;
            }

            switch (panelIndex)
            {
                case 0:
                    return View.SnapScroller.LeftPanelAttachPoint;
                case 1:
                    return View.SnapScroller.CenterPanelAttachPoint;
                case 2:
                    return View.SnapScroller.RightPanelAttachPoint;
                default:
                    return null;
            }
        }
    }
}
