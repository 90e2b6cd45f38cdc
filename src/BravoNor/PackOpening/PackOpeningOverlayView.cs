/*
 * Holds the pack opening overlay's scene references, tuning values and signals, and manages a pool
 * of pack panels. Its button handlers only re-dispatch their signals to whatever listens. Panels
 * are cloned from a prefab into a holding area. AttachPanels then moves up to three of them into
 * the snap scroller's left, center and right slots and tracks them so the next attach or scroll
 * preparation can find them.
 */
using System.Collections.Generic;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PackOpening
{
    public class PackOpeningOverlayView : View
    {
        public PackOpeningScreenConfig Config;

        public GameObject PanelPrefab;
        public Animator OverlayAnimator;
        public GameObject UnusedPanelHoldingArea;

        public TextMeshProUGUI BulkOpenButtonLabel;

        public GameObject OpenAllButton;
        public string BulkOpenAllKey;
        public string BulkOpenSomeKey;

        public SnapScrollerView SnapScroller;

        #region Signals
        public Signal RevealAllTappedSignal = new Signal();
        public Signal CollectRewardsTappedSignal = new Signal();
        public Signal BackButtonTappedSignal = new Signal();
        public Signal OpenAllButtonTappedSignal = new Signal();
        public Signal PacksToOpenChangedSignal = new Signal();
        #endregion

        #region Bulk Packs
        public int BulkOpenMaxPacks;
        /// <summary>
        /// Bulk-open tuning: the animator speed multiplier and the seconds waited before the
        /// automatic pack tap, reveal-all and finish steps.
        /// </summary>
        public float BulkOpenAnimatorSpeed;
        public float BulkOpenPackTapDelay;
        public float BulkOpenRevealAllTapDelay;
        public float BulkOpenSeeRewardsDelay;
        #endregion

        /// <summary>
        /// Panels currently parented to scroller slots; every AttachPanels call clears and rebuilds
        /// this list.
        /// </summary>
        private readonly List<PackOpeningPanelView> AttachedPanels = new List<PackOpeningPanelView>();

        protected override void Awake()
        {
            base.Awake();

            // Keeps the template itself hidden. CreatePanels reactivates each clone, which would
            // otherwise copy the inactive state.
            PanelPrefab.SetActive(false);
        }

        public void OnRevealAllTapped()
        {
            RevealAllTappedSignal.Dispatch();
        }

        public void OnCollectRewardsTapped()
        {
            CollectRewardsTappedSignal.Dispatch();
        }

        public void OnBackButtonTapped()
        {
            BackButtonTappedSignal.Dispatch();
        }

        public void OnOpenAllButtonTapped()
        {
            OpenAllButtonTappedSignal.Dispatch();
        }

        public void SetConfig(PackOpeningScreenConfig config)
        {
            Config = config;
            // Listeners are told every time a config is set, even if it is the same one.
            PacksToOpenChangedSignal.Dispatch();
        }

        /// <summary>
        /// Makes panelCount new active panels parked in the holding area; a count of zero or less
        /// returns an empty list. Passing false to SetParent keeps each clone's local layout rather
        /// than its world position.
        /// </summary>
        public List<PackOpeningPanelView> CreatePanels(int panelCount)
        {
            List<PackOpeningPanelView> panels = new List<PackOpeningPanelView>();

            for (int i = 0; i < panelCount; i++)
            {
                PackOpeningPanelView panel = Instantiate(PanelPrefab).GetComponent<PackOpeningPanelView>();
                panel.gameObject.SetActive(true);
                panel.transform.SetParent(UnusedPanelHoldingArea.transform, false);
                panels.Add(panel);
            }

            return panels;
        }

        public void AttachPanels(PackOpeningPanelView leftPanel, PackOpeningPanelView centerPanel,
            PackOpeningPanelView rightPanel)
        {
            // Every previous panel returns to the holding area unfocused before the new slots are
            // filled, so a panel passed again is added only once. A null argument leaves that slot
            // empty.
            DetachAllPanels();

            if (leftPanel != null)
            {
                AttachPanel(leftPanel, SnapScroller.LeftPanelAttachPoint.transform);
            }

            if (centerPanel != null)
            {
                AttachPanel(centerPanel, SnapScroller.CenterPanelAttachPoint.transform);
                centerPanel.SetFocusedPanel(true);
            }

            if (rightPanel != null)
            {
                AttachPanel(rightPanel, SnapScroller.RightPanelAttachPoint.transform);
            }
        }

        private void AttachPanel(PackOpeningPanelView panel, Transform parent)
        {
            panel.transform.SetParent(parent, false);
            AttachedPanels.Add(panel);
        }

        private void DetachAllPanels()
        {
            foreach (PackOpeningPanelView panel in AttachedPanels)
            {
                // Skips panels whose objects have been destroyed, which Unity's null check reports
                // as null.
                if (null != panel)
                {
                    panel.transform.SetParent(UnusedPanelHoldingArea.transform, false);
                    panel.SetFocusedPanel(false);
                }
            }

            AttachedPanels.Clear();
        }

        public void PrepareForManualScrolling()
        {
            for (int i = 0; i < AttachedPanels.Count; i++)
            {
                PackOpeningPanelView panel = AttachedPanels[i];
                panel.ShowRewards();
            }
        }

        public void ShowOpenAllButton()
        {
            OpenAllButton.SetActive(true);
        }

        /// <summary>
        /// Reads the packs of the current config, so it throws if no config has been set.
        /// </summary>
        public List<PackOpeningScreenConfig.PackAndRewards> PacksToOpen
        {
            get { return Config.Packs; }
        }
    }
}
