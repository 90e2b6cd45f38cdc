using System.Collections.Generic;
using strange.extensions.mediation.impl;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// Opens the overlay's packs one after another: each pack gets a panel showing its rewards, the
    /// focused panel runs the tap-driven flow, or the timed flow for packs opened with the open-all
    /// button (at most BulkOpenMaxPacks of them). After the last pack, or on back, the finished
    /// signal carries the config.
    /// </summary>
    public class PackOpeningOverlayViewMediator : Mediator
    {
        [Inject]
        public PackOpeningOverlayView View { private get; set; }

        [Inject]
        public PackOpeningFinishedSignal PackOpeningFinishedSignal { private get; set; }

        private List<PackOpeningPanelView> Panels = new List<PackOpeningPanelView>();
        private int FocusedIndex;
        private int PacksToOpenAutomatically;
        private bool Finished;

        public override void OnRegister()
        {
            View.PacksToOpenChangedSignal.AddListener(HandlePacksToOpenChanged);
            View.OpenAllButtonTappedSignal.AddListener(HandleOpenAllButtonTapped);
            View.BackButtonTappedSignal.AddListener(Finish);
            if (View.Config.Packs != null)
            {
                HandlePacksToOpenChanged();
            }
        }

        public override void OnRemove()
        {
            View.PacksToOpenChangedSignal.RemoveListener(HandlePacksToOpenChanged);
            View.OpenAllButtonTappedSignal.RemoveListener(HandleOpenAllButtonTapped);
            View.BackButtonTappedSignal.RemoveListener(Finish);
        }

        private void HandlePacksToOpenChanged()
        {
            List<PackOpeningScreenConfig.PackAndRewards> packs = View.PacksToOpen;
            Panels = View.CreatePanels(packs.Count);
            for (int i = 0; i < packs.Count; i++)
            {
                Panels[i].DisplayedRewards = packs[i].Rewards;
            }

            FocusedIndex = 0;
            Finished = false;
            if (packs.Count > 1)
            {
                View.ShowOpenAllButton();
            }
            StartFlowForFocusedPack();
        }

        private void StartFlowForFocusedPack()
        {
            if (FocusedIndex >= Panels.Count)
            {
                Finish();
                return;
            }

            View.AttachPanels(FocusedIndex > 0 ? Panels[FocusedIndex - 1] : null, Panels[FocusedIndex],
                FocusedIndex + 1 < Panels.Count ? Panels[FocusedIndex + 1] : null);

            PackOpeningOverlayViewFlowController flow;
            if (PacksToOpenAutomatically > 0)
            {
                PacksToOpenAutomatically--;
                flow = new AutomaticPackOpeningOverlayViewFlowController(View, Panels[FocusedIndex], HandleFocusedPackDone);
            }
            else
            {
                flow = new ManualPackOpeningOverlayViewFlowController(View, Panels[FocusedIndex], HandleFocusedPackDone);
            }
            flow.StartFlow();
        }

        private void HandleFocusedPackDone()
        {
            FocusedIndex++;
            StartFlowForFocusedPack();
        }

        /// <summary>
        /// Takes effect from the next pack; the focused pack's flow has already started.
        /// </summary>
        private void HandleOpenAllButtonTapped()
        {
            View.OpenAllButton.SetActive(false);
            PacksToOpenAutomatically = View.BulkOpenMaxPacks;
        }

        private void Finish()
        {
            if (Finished)
            {
                return;
            }
            Finished = true;
            PackOpeningFinishedSignal.Dispatch(View.Config);
        }
    }
}
