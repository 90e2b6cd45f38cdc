/*
 * Offer view for a single SKU. SetData picks the special-offer or regular buy button, wires its
 * click to dispatch the SKU id, and disables the other. If a cool-off expiration is still ahead,
 * the chosen button is hidden and a countdown component is added to the timer text. When the
 * countdown completes, the timer is hidden and the button shown again. IsSpecialOffer records the
 * chosen button, so later show and hide calls target the same one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.Store
{
    public class SingleSkuStoreOfferView : StoreOfferView
    {
        public Button BuyButton;
        public TextMeshProUGUI Price;

        public Button SpecialOfferBuyButton;
        public TextMeshProUGUI SpecialOfferPrice;

        public GameObject CoolOffTimer;
        public TextMeshProUGUI CoolOffTimerText;
        private const string STORE_OFFER_COOL_OFF_LOC_KEY = "STORE_OFFER_COOL_OFF";
        private bool IsSpecialOffer;

        public void SetData(SingleSkuStoreOfferData data) {
            base.SetData(data);

            SetMoreInfoSku(data.SkuId);

            // Falls back to the regular button when the text is empty or either special-offer
            // object is missing.
            if (!string.IsNullOrEmpty(data.SpecialOfferText) && SpecialOfferBuyButton != null && SpecialOfferText != null)
            {
                IsSpecialOffer = true;
                SpecialOfferPrice.text = data.Price;
                SpecialOfferBuyButton.onClick.AddListener(() => BuyButtonClickedForSkuSignal.Dispatch(data.SkuId));
                BuyButton.SafeSetEnabled(false);
            }
            else
            {
                Price.text = data.Price;
                BuyButton.onClick.AddListener(() => BuyButtonClickedForSkuSignal.Dispatch(data.SkuId));
                SpecialOfferBuyButton.SafeSetEnabled(false);
            }

            // The expiration is compared with DateTime.UtcNow, so it is treated as UTC. A null or
            // past value leaves the button active and the timer off.
            if (data.CoolOffExpiration != null && data.CoolOffExpiration.Value > DateTime.UtcNow)
            {
                SetConfiguredBuyButtonActive(false);

                // Setup and start the cooloff timer.
                ShowCoolOffExpiration(data.CoolOffExpiration.Value);
            }
            else
            {
                SetConfiguredBuyButtonActive(true);
                CoolOffTimer.SafeSetEnabled(false);
            }
        }

        private void ShowCoolOffExpiration(DateTime expiration)
        {
            SetConfiguredBuyButtonActive(false);

            // If enabling the timer returns false, no countdown is attached and the button stays
            // hidden.
            if (!CoolOffTimer.SafeSetEnabled(true))
            {
                return;
            }

            FormattedCountDownTextUpdaterView updateComponent = CoolOffTimerText.gameObject.AddComponent<FormattedCountDownTextUpdaterView>();
            updateComponent.EndOfCountDown = expiration;
            updateComponent.FormatPatternKey = STORE_OFFER_COOL_OFF_LOC_KEY;
            updateComponent.SettableText = new TextMeshProUguiSettableText(CoolOffTimerText);
            updateComponent.CountDownCompleteSignal.AddListener (HandleCoolDownExpiration);
        }

        private void HandleCoolDownExpiration()
        {
            CoolOffTimer.SafeSetEnabled(false);
            SetConfiguredBuyButtonActive(true);
        }

        private void SetConfiguredBuyButtonActive(bool isEnabled) {
            GameObject goToControl = (IsSpecialOffer) ? SpecialOfferBuyButton.gameObject : BuyButton.gameObject;
            goToControl.SetActive(isEnabled);
        }
    }
}
