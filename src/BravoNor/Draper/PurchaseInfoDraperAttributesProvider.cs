/*
 * Builds Draper targeting attributes from purchase history. For each catalog product it adds a
 * purchase count and, for products with a cool-off period, the minutes left before that period
 * ends. It also adds days since the last cash purchase and total cash spent in cents. All three
 * helpers write into one dictionary with Add, so a repeated key throws.
 */
using System;
using System.Collections.Generic;
using BravoNor.Catalog;
using BravoNor.Multiplayer.Networking;
using BravoNor.Purchasing;
using Product = ValidationAndParsing.Product;

namespace BravoNor.Draper
{
    public class PurchaseInfoDraperAttributesProvider : DraperAttributesProviderInterface
    {
        private const string PURCHASE_COUNT_ATTRIBUTE_KEY_PREFIX = "Purch_";
        private const string COOL_OFF_PERIOD_KEY_PREFIX = "CoolOffTime_";
        
        [Inject]
        public CatalogHolder CatalogHolder { private get; set; }
        [Inject]
        public PurchaseInfoProvider PurchaseInfoProvider { private get; set; }
        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        public virtual Dictionary<string, string> GetAttributes()
        {
            var attributes = new Dictionary<string, string>();

            AddProductPurchaseCountAttributes(attributes);
            AddDaysSinceLastCashPurchase(attributes);
            AddTotalCashSpent(attributes);

            return attributes;
        }

        /// <summary>
        /// A missing catalog skips only the per-product keys. The days and spend attributes are
        /// still added by GetAttributes. "now" is read once, so every product's cool-off is
        /// measured from the same instant.
        /// </summary>
        private void AddProductPurchaseCountAttributes(Dictionary<string, string> attributes)
        {
            var catalog = CatalogHolder.GetCatalog();
            if (catalog == null)
            {
                return;
            }

            var products = catalog.GetProducts();

            var now = DateTimeFactory.UtcNow();
            foreach (var product in products)
            {
                AddPurchaseCountAttributeForProduct(attributes, product.Id);
                AddCoolOffAttributeForProduct(attributes, product, now);
            }
        }

        private void AddPurchaseCountAttributeForProduct(Dictionary<string, string> attributes, string productId)
        {
            string key = PURCHASE_COUNT_ATTRIBUTE_KEY_PREFIX + productId;
            string value = PurchaseInfoProvider.PurchaseCountForProduct(productId).ToString();
            attributes.Add(key, value);
        }

        private void AddCoolOffAttributeForProduct(Dictionary<string, string> attributes, Product product, DateTime now)
        {
            if (!product.CoolOff.HasValue)
            {
                return;
            }

            DateTime? lastPurchased = PurchaseInfoProvider.LastPurchaseDateForProduct(product.Id);
            string key = COOL_OFF_PERIOD_KEY_PREFIX + product.Id;
            string value = CoolOffTimeFromLastPurchased(lastPurchased, product.CoolOff.Value, now);

            attributes.Add(key, value);
        }

        /// <summary>
        /// Returns the whole minutes remaining, rounded up. With a 60-minute period and a purchase
        /// 20.5 minutes ago, 39.5 becomes "40". An elapsed time equal to the period gives 0. Never
        /// purchased, or elapsed past the period, gives "0". A purchase time later than now gives
        /// int.MaxValue.
        /// </summary>
        private string CoolOffTimeFromLastPurchased(DateTime? nullablLastPurchased, TimeSpan coolOffPeriod, DateTime now)
        {
            if (!nullablLastPurchased.HasValue)
            {
                return "0";
            }

            var lastPurchased = nullablLastPurchased.Value;
            var timeSinceLastPurchased = now - lastPurchased;

            if (timeSinceLastPurchased < TimeSpan.Zero)
            {
                return int.MaxValue.ToString();
            }

            if (timeSinceLastPurchased > coolOffPeriod)
            {
                return "0";
            }

            return ((int)Math.Ceiling((coolOffPeriod - timeSinceLastPurchased).TotalMinutes)).ToString();
        }

        /// <summary>
        /// The cast truncates the days, then adds one. A purchase 3.7 days ago gives "4", one
        /// earlier today gives "1", and no purchase gives "0". The time is read from
        /// DateTime.UtcNow, not from DateTimeFactory.
        /// </summary>
        private void AddDaysSinceLastCashPurchase(Dictionary<string, string> attributes)
        {
            var lastPurchaseDate = PurchaseInfoProvider.GetLastCashPurchaseDateTime();
            var attributeValue = lastPurchaseDate != null ? ((int)DateTime.UtcNow.Subtract(lastPurchaseDate.Value).TotalDays + 1).ToString() : "0";

            attributes.Add("LstPrchDays", attributeValue);   
        }

        private void AddTotalCashSpent(Dictionary<string, string> attributes)
        {
            var attributeValue = PurchaseInfoProvider.GetTotalCashSpendInCents().ToString();

            attributes.Add("TotSpent", attributeValue);   
        }
    }
}
