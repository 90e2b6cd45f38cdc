/*
 * Unity view for a store with three tabs (packs, gems, featured), each with a content transform
 * that offer objects are parented under. Tab buttons do not switch tabs themselves; they dispatch
 * TabButtonPressedSignal, and the listener calls ShowTab. ShowTab activates the matching tab,
 * drives the selection animator and flags the tab text for a refresh. Offers are added by
 * reparenting, found again by walking the hierarchy in GetOwningTab, and removed in bulk by
 * ClearExistingOffers. Scrolling and the featured badge are switched from outside through their
 * setters.
 */
using System;
using BravoNor.UI;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.Store
{
    public sealed class PersistentStoreView : StoreView
    {
        public UIBehaviour PacksTab;
        public Transform PacksContent;
        public UIBehaviour GemsTab;
        public Transform GemsContent;
        public UIBehaviour FeaturedTab;
        public Transform FeaturedContent;
        public AnimatedToggleView SelectedTabAnimatorView;

        public GameObject NoFeaturedOffersMessage;
        
        public GameObject FeaturedOfferNotificationBadge;
        public TextMeshProUGUI FeaturedOfferNotificationCount;

        public float FocusTweenTime;
        public LeanTweenType FocusTweenType;

        public Signal<StoreTab> TabButtonPressedSignal = new Signal<StoreTab>();
        /// <summary>
        /// Tab to open when nothing specific is requested; StoreTab.Default means no preference,
        /// which the mediator turns into the packs tab.
        /// </summary>
        public StoreTab DefaultStoreTab = StoreTab.Default;

        /// <summary>
        /// Each button handler only reports the chosen tab through the signal, so whoever listens
        /// decides whether and how to switch.
        /// </summary>
        public void PacksButtonPressed()
        {
            TabButtonPressedSignal.Dispatch(StoreTab.Packs);
        }

        public void GemsButtonPressed()
        {
            TabButtonPressedSignal.Dispatch(StoreTab.Gems);
        }

        public void FeaturedButtonPressed()
        {
            TabButtonPressedSignal.Dispatch(StoreTab.Featured);
        }

        /// <summary>
        /// Each tab object is enabled only when it matches storeTab, so StoreTab.Default or any
        /// unlisted value hides all three before the switch throws.
        /// </summary>
        public void ShowTab(StoreTab storeTab)
        {
            PacksTab.gameObject.SetActive(storeTab == StoreTab.Packs);
            GemsTab.gameObject.SetActive(storeTab == StoreTab.Gems);
            FeaturedTab.gameObject.SetActive(storeTab == StoreTab.Featured);

            TextMeshProUGUI[] tabTextComponents;
            switch (storeTab)
            {
                case StoreTab.Packs:
                    tabTextComponents = PacksTab.GetComponentsInChildren<TextMeshProUGUI>();
                    SelectedTabAnimatorView.PacksTabSelected();
                    break;
                case StoreTab.Gems:
                    tabTextComponents = GemsTab.GetComponentsInChildren<TextMeshProUGUI>();
                    SelectedTabAnimatorView.GemsTabSelected();
                    break;
                case StoreTab.Featured:
                    // The empty-state message is re-evaluated every time the featured tab is
                    // shown, using the current child count of the featured content.
                    NoFeaturedOffersMessage.SetActive(!HasFeaturedOffers());
                    tabTextComponents = FeaturedTab.GetComponentsInChildren<TextMeshProUGUI>();
                    SelectedTabAnimatorView.FeaturedTabSelected();
                    break;
                default:
                    throw new ArgumentException(string.Format("Unhandled tab: {0}", storeTab));
            }
            
            foreach (TextMeshProUGUI tabTextComponent in tabTextComponents)
            {
                tabTextComponent.hasChanged = true; // workaround to force a rebuild
            }
        }

        private bool HasFeaturedOffers()
        {
            // Counts direct children only, so each offer placed under FeaturedContent counts once.
            return FeaturedContent.transform.childCount > 0;
        }

        public void AddOfferToPacks(GameObject offerView)
        {
            // With worldPositionStays false, the offer keeps its local layout values instead of
            // its world position, so it sits correctly inside the content layout.
            offerView.transform.SetParent(PacksContent, false);
        }

        public void AddOfferToGems(GameObject offerView)
        {
            offerView.transform.SetParent(GemsContent, false);
        }

        public void AddOfferToFeatured(GameObject offerView)
        {
            offerView.transform.SetParent(FeaturedContent, false);
        }

        /// <summary>
        /// Checks packs, then featured, then gems. IsChildOf is true for the transform itself and
        /// for any descendant, and an offer under none of them yields StoreTab.Default.
        /// </summary>
        public StoreTab GetOwningTab(GameObject offerView)
        {
            if (offerView.transform.IsChildOf(PacksContent))
            {
                return StoreTab.Packs;
            }
            if (offerView.transform.IsChildOf(FeaturedContent))
            {
                return StoreTab.Featured;
            }
            if (offerView.transform.IsChildOf(GemsContent))
            {
                return StoreTab.Gems;
            }
            return StoreTab.Default;
        }

        /// <summary>
        /// Destroy is deferred until the end of the frame, so the children stay in the hierarchy
        /// while each loop enumerates them.
        /// </summary>
        public override void ClearExistingOffers()
        {
            foreach (Transform child in PacksContent.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (Transform child in GemsContent.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (Transform child in FeaturedContent.transform)
            {
                Destroy(child.gameObject);
            }
        }

        public void SetScrollingEnabled(bool isEnabled)
        {
            // Each tab object must carry a ScrollRect; only vertical scrolling is switched.
            PacksTab.GetComponent<ScrollRect>().vertical = isEnabled;
            GemsTab.GetComponent<ScrollRect>().vertical = isEnabled;
            FeaturedTab.GetComponent<ScrollRect>().vertical = isEnabled;
        }

        public void SetFeaturedOfferNotificationBadgeCount(int count)
        {
            // For example, 3 shows the badge with the text "3", while 0 or -1 hides it and leaves
            // the old text in place.
            if (count <= 0)
            {
                FeaturedOfferNotificationBadge.SetActive(false);
            }
            else
            {
                FeaturedOfferNotificationBadge.SetActive(true);
                FeaturedOfferNotificationCount.text = count.ToString();
            }
        }
    }
}
