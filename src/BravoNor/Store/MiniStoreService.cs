/*
 * Turns a list of scriptable offer ids into store offers for a mini store. Each id becomes a raw
 * offer object {"fromAsset": id}, so ["a", "b"] yields two such entries. OfferParser parses them
 * against the local player's install date, and StoreOfferGenerator converts them under the single
 * group key "mini". The callback gets the generator's success flag and the list found under that
 * key.
 */
using System;
using System.Collections.Generic;
using BravoNor.Inventory;

namespace BravoNor.Store
{
    public class MiniStoreService
    {
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public OfferParser OfferParser { private get; set; }
        [Inject] public StoreOfferGenerator StoreOfferGenerator { private get; set; }

        private const string OFFERS_KEY = "mini";

        public void GenerateStoreOffersFromScriptableOfferIds(IList<string> scriptableOfferIds, Action<bool, IList<StoreOffer>> callbackFirstArgumentIsSuccessIndicator)
        {
            var installDate = PlayerInventoryHolder.GetLocalPlayerInventory().GetInstallDateTime();
            var jsonRawOffers = ScriptableOfferIdsToJsonObject(scriptableOfferIds);
            var offers = OfferParser.ParseOffersForGroup(jsonRawOffers, installDate);

            StoreOfferGenerator.GenerateFromTargetedOffers(new Dictionary<string, IList<Offer>> { { OFFERS_KEY, offers } }, (isSuccess, storeOffersDictionary) =>
            {
                IList<StoreOffer> storeOffersList = null;
                // A null dictionary, or one without the "mini" key, leaves the list null while the
                // success flag passes through unchanged.
                storeOffersDictionary?.TryGetValue(OFFERS_KEY, out storeOffersList);
                callbackFirstArgumentIsSuccessIndicator(isSuccess, storeOffersList);
            });
        }

        private IList<object> ScriptableOfferIdsToJsonObject(IEnumerable<string> scriptableOfferIds)
        {
            var scriptableOffers = new List<object>();
            foreach (var id in scriptableOfferIds)
            {
                scriptableOffers.Add(OfferForId(id));
            }

            return scriptableOffers;
        }

        private object OfferForId(string id)
        {
            return new Dictionary<string, object> { { "fromAsset", id } };
        }
    }
}
