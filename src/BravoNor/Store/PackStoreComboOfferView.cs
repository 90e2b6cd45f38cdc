/*
 * Shows a two-SKU pack offer. It sets names and prices, then wires each buy button to dispatch its
 * SKU ID through the base offer signal. Special offer text decides which of the two second-SKU
 * buttons is visible and receives the handler. The first SKU is also used for the more-info
 * action.
 */
using TMPro;
using UnityEngine.UI;

namespace BravoNor.Store
{
    public class PackStoreComboOfferView : StoreOfferView
    {
        public Button Sku1BuyButton;
        public Button Sku2BuyButton;
        public Button Sku2SpecialOfferBuyButton;

        public TextMeshProUGUI Sku1Name;
        public TextMeshProUGUI Sku2Name;

        public TextMeshProUGUI Sku1Price;
        public TextMeshProUGUI Sku2Price;
        public TextMeshProUGUI Sku2SpecialOfferPrice;

        public void SetData(PackStoreComboOfferData data)
        {
            base.SetData(data);
            Sku1Price.text = data.Price;
            Sku1Name.text = data.Name;
            Sku2Name.text = data.Sku2Name;
            // With no special offer text, the plain second-SKU button shows the price. Otherwise
            // the special offer button shows it, and only the visible button gets a click handler.
            if (string.IsNullOrEmpty(data.SpecialOfferText))
            {
                Sku2Price.text = data.Sku2Price;
                Sku2BuyButton.gameObject.SetActive(true);
                Sku2BuyButton.onClick.AddListener(() => base.BuyButtonClickedForSkuSignal.Dispatch(data.Sku2Id));
                Sku2SpecialOfferBuyButton.gameObject.SetActive(false);
            }
            else
            {
                Sku2SpecialOfferPrice.text = data.Sku2Price;
                Sku2BuyButton.gameObject.SetActive(false);
                Sku2SpecialOfferBuyButton.onClick.AddListener(() => base.BuyButtonClickedForSkuSignal.Dispatch(data.Sku2Id));
                Sku2SpecialOfferBuyButton.gameObject.SetActive(true);
            }
            Sku1BuyButton.onClick.AddListener(() => base.BuyButtonClickedForSkuSignal.Dispatch(data.SkuId));

            // More info always points at the first SKU, even when the second SKU is on special
            // offer.
            SetMoreInfoSku(data.SkuId);
        }
    }
}
