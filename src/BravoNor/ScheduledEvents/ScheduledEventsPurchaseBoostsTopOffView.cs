/*
 * Shows the gem cost of a boost top-off sku and turns a tap into a purchase. The view wraps its
 * TextMeshPro label in a settable text during Awake and raises a signal on tap. The mediator
 * listens to that signal from OnRegister to OnRemove and calls TryPurchase with the view's Sku.
 * The cost text is refreshed each time the mediator is enabled.
 */
using BravoNor.Store;
using BravoNor.Utilities;
using BravoNor.Engine;
using TMPro;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using ValidationAndParsing;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventsPurchaseBoostsTopOffView : View
    {
        public Sku Sku;
        public SettableText CostSettableText;

        public TextMeshProUGUI GemsCostText;
        
        public Signal PurchaseBoostsTopOffSignal = new Signal();
        
        public void OnPurchaseBoostsTopOffTapped()
        {
            PurchaseBoostsTopOffSignal.Dispatch();
        }

        /// <summary>
        /// Wraps GemsCostText before base.Awake runs, replacing any value assigned to the field
        /// earlier.
        /// </summary>
        protected override void Awake( )
        {
            CostSettableText = new TextMeshProUguiSettableText( GemsCostText );
            base.Awake();
        }
    }

    public class ScheduledEventsPurchaseBoostsTopOffMediator : Mediator
    {
        [Inject]
        public ScheduledEventsPurchaseBoostsTopOffView View
        {
            private get;
            set;
        }
        [Inject]
        public NonCashCurrencyStringFormatter NonCashCurrencyStringFormatter
        {
            private get;
            set;
        }
        [Inject]
        public PurchaseEventBoostsTopOffUtility PurchaseEventBoostsTopOffUtility
        {
            private get;
            set;
        }
        [Inject]
        public ChannelLogger ChannelLogger
        {
            private get;
            set;
        }
        
        public override void OnRegister()
        {
            View.PurchaseBoostsTopOffSignal.AddListener(HandlePurchaseButtonPressed);
        }


        public override void OnRemove()
        {
            View.PurchaseBoostsTopOffSignal.RemoveListener(HandlePurchaseButtonPressed);
        }

        private void OnEnable()
        {
            UpdateCostText();
        }
        
        /// <summary>
        /// Returns without change while the view, its text wrapper or its Sku is missing, so the
        /// price appears only once all three exist.
        /// </summary>
        private void UpdateCostText()
        {
            if ( View == null || View.CostSettableText == null || View.Sku == null)
            {
                return;
            }
            
            View.CostSettableText.SetText( NonCashCurrencyStringFormatter.PriceForSku(View.Sku) );
        }

        private void HandlePurchaseButtonPressed()
        {
            ChannelLogger.LogDebug(LogChannels.SCHEDULED_EVENTS, string.Format("HandlePurchaseButtonPressed for {0}", View.Sku));
            PurchaseEventBoostsTopOffUtility.TryPurchase(View.Sku);
        }
    }
}
