/*
 * Test screen with one button per cheat purchase outcome; each public handler dispatches its
 * outcome on OnResultSelectedSignal for the mediator to act on. The mediator disables every button
 * through SetAllButtonStates while the SKU is looked up. It then calls
 * SetButtonStatesForPurchaseType to enable only the outcomes that apply to a gem or a cash
 * purchase. All ten button fields must be assigned and carry a UnityEngine.UI.Button, because both
 * state methods read that component from each of them.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.Purchasing {
    public class CheatPurchaseFlowSelectorView : View {
        /// <summary>
        /// Shows the SKU under test, or a placeholder while the catalog request is pending.
        /// </summary>
        public TextMeshProUGUI SkuLabel;
        public GameObject ValidateSkuInvalidButton;
        public GameObject ValidateSkuErrorButton;
        public GameObject PlatformDeferredButton;
        public GameObject PlatformUserCancelButton;
        public GameObject PlatformErrorButton;
        public GameObject FulfillRvsFailureButton;
        public GameObject FulfillInsufficientCurrencyButton;
        public GameObject FulfillAlreadyGrantedButton;
        public GameObject FulfillErrorButton;
        public GameObject SuccessButton;
        
        /// <summary>
        /// Created inline, so the signal exists before the mediator subscribes in OnRegister.
        /// </summary>
        public Signal<CheatPurchaseFlowResult> OnResultSelectedSignal = new Signal<CheatPurchaseFlowResult>();

        /// <summary>
        /// Sets the same interactable value on all ten buttons.
        /// </summary>
        public void SetAllButtonStates(bool buttonsEnabled) {
            ValidateSkuInvalidButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
            ValidateSkuErrorButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
            PlatformDeferredButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
            PlatformUserCancelButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
            PlatformErrorButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
            FulfillRvsFailureButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
            FulfillInsufficientCurrencyButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
            FulfillAlreadyGrantedButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
            FulfillErrorButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
            SuccessButton.GetComponent<UnityEngine.UI.Button>().interactable = buttonsEnabled;
        }
        
        /// <summary>
        /// For gem purchases only SKU validation, insufficient currency, fulfil error and success
        /// are enabled. For cash purchases every button except insufficient currency is enabled.
        /// SKU validation, fulfil error and success are enabled in both cases.
        /// </summary>
        public void SetButtonStatesForPurchaseType(bool purchaseIsForGems) {
            ValidateSkuInvalidButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
            ValidateSkuErrorButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
            PlatformDeferredButton.GetComponent<UnityEngine.UI.Button>().interactable = !purchaseIsForGems;
            PlatformUserCancelButton.GetComponent<UnityEngine.UI.Button>().interactable = !purchaseIsForGems;
            PlatformErrorButton.GetComponent<UnityEngine.UI.Button>().interactable = !purchaseIsForGems;
            FulfillRvsFailureButton.GetComponent<UnityEngine.UI.Button>().interactable = !purchaseIsForGems;
            FulfillInsufficientCurrencyButton.GetComponent<UnityEngine.UI.Button>().interactable = purchaseIsForGems;
            FulfillAlreadyGrantedButton.GetComponent<UnityEngine.UI.Button>().interactable = !purchaseIsForGems;
            FulfillErrorButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
            SuccessButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }

        public void OnValidateSkuInvalidSelected() {
            // Each handler here dispatches exactly one outcome value, matching its button's name.
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.SkuValidationInvalidSku);
        }
        
        public void OnValidateSkuErrorSelected() {
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.SkuValidationError);
        }
        
        public void OnPlatformDeferredSelected() {
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.PlatformDeferred);
        }
        
        public void OnPlatformUserCancelSelected() {
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.PlatformUserCancel);
        }
        
        public void OnPlatformErrorSelected() {
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.PlatformError);
        }
        
        public void OnFulfillRvsFailureSelected() {
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.FulfillRvsFailure);
        }
        
        public void OnFulfillInsufficientCurrencySelected() {
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.FulfillInsufficientCurrency);
        }
        
        public void OnFulfillAlreadyGrantedSelected() {
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.FulfillAlreadyGranted);
        }
        
        public void OnFulfillErrorSelected() {
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.FulfillError);
        }
        
        public void OnSuccessSelected() {
            OnResultSelectedSignal.Dispatch(CheatPurchaseFlowResult.Success);
        }
    }
}
