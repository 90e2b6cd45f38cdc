/*
 * For each store offer returned in promotion-expiration order, it adds two attributes keyed by the
 * promotion id: a flag set to "True", and the whole minutes left until that promotion expires,
 * measured from DateTimeFactory.UtcNow.
 */
namespace BravoNor.Draper
{
    using System;
    using System.Collections.Generic;
    using Multiplayer.Networking;
    using Store;
    using strange.extensions.injector.api;

    public class StorePromoDraperAttributesProvider : DraperAttributesProviderInterface
    {
        const string STORE_PROMO_ID_FORMAT = "StorePromo{0}";
        const string STORE_PROMO_EXPIRATION_FORMAT = "StorePromo{0}ExpiresIn";

        [Inject]
        public StoreOffersHolder StoreOffersHolder { private get; set; }

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        public virtual Dictionary<string, string> GetAttributes()
        {
            var attributes = new Dictionary<string, string>();
            var storeOffers = StoreOffersHolder.GetStoreOffers();
            // When the holder has no offers, an empty dictionary is returned rather than null.
            if (storeOffers == null)
                return attributes;

            var offersWithPromotions = storeOffers.GetOffersInPromotionExpirationOrder();
            foreach (var offerWithPromotion in offersWithPromotions)
            {
                AddAttributes(offerWithPromotion, attributes);
            }

            return attributes;
        }

        void AddAttributes(StoreOffer offerWithPromo, IDictionary<string, string> attributes)
        {
            // Indexer assignment rather than Add, so two offers that share a promotion id
            // overwrite each other instead of throwing; the later offer in the sequence wins.
            attributes[String.Format(STORE_PROMO_ID_FORMAT, offerWithPromo.Promotion.Id)] = "True";
            attributes[String.Format(STORE_PROMO_EXPIRATION_FORMAT, offerWithPromo.Promotion.Id)] = WholeMinutesRemaining(offerWithPromo.Promotion.Expiration);
        }

        string WholeMinutesRemaining(DateTime dateTime)
        {
            // The cast truncates toward zero. 90.7 minutes gives "90", -0.5 gives "0", and a
            // promotion expired 3.2 minutes ago gives "-3".
            return ((Int32)dateTime.Subtract(DateTimeFactory.UtcNow()).TotalMinutes).ToString();
        }
    }
}
