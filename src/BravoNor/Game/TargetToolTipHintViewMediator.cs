/*
 * Connects the targeting hint signals to the tooltip on its view. The activate signal carries a
 * source card id; the tooltip manager supplies the targeting text for that id, and the tooltip
 * shows it. The deactivate signal hides the tooltip. Listeners are attached in OnRegister, so the
 * injected properties must be set by then.
 */
using System;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class TargetToolTipHintViewMediator : Mediator
    {
        [Inject]
        public TargetToolTipHintViewComponent View
        {
            private get;
            set;
        }

        [Inject]
        public ActivateTargetToolTipHintSignal ActivateTargetToolTipHintSignal
        {
            private get;
            set;
        }

        [Inject]
        public DeactivateTargetToolTipHintSignal DeactivateTargetToolTipHintSignal
        {
            private get;
            set;
        }

        [Inject]
        public InGameCardTooltipManager InGameCardTooltipManager
        {
            private get;
            set;
        }

        public override void OnRegister()
        {
            base.OnRegister();

            this.ActivateTargetToolTipHintSignal.AddListener(this.ShowToolTip);
            this.DeactivateTargetToolTipHintSignal.AddListener(this.HideToolTip);
        }

        /// <summary>
        /// The card id goes straight to the manager, and the view shows whatever text comes back.
        /// </summary>
        private void ShowToolTip(Int32 sourceCardId)
        {
            String targetingText = this.InGameCardTooltipManager.GetTargetingText(sourceCardId);

            this.View.ToolTip.Show(targetingText);
        }

        private void HideToolTip()
        {
            this.View.ToolTip.Hide();
        }
    }
}
