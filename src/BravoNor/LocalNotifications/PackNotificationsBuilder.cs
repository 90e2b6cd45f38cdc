/*
 * Builds pack notes from the current store offers. It returns nothing when the "packs" campaign is
 * squelched or there are no offers. Otherwise it visits each offer whose promotion names a note
 * config key that is not squelched. For each such offer it can add an availability note dated
 * today and an expiry note dated to the offer's expiration day, each only when the config has an
 * entry for that key and category.
 */
using System.Collections.Generic;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;
using BravoNor.Store;

namespace BravoNor.LocalNotifications
{
    public class PackNotificationsBuilder : LocalNotificationBuilder
    {
        public const string PACK_AVAILABLE_SUFFIX = "_AVAIL";
        public const string PACK_EXPIRE_SUFFIX = "_EXPIRE";

        public const string PACK_CAMPAIGN_ID = "packs";

        [Inject]
        public StoreOffersHolder StoreOffersHolder { private get; set; }
        [Inject]
        public LocalNoteSquelcher LocalNoteSquelcher { private get; set; }
        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        public override List<LocalNoteDetails> GetAllPendingNotifications()
        {
            List<LocalNoteDetails> notes = new List<LocalNoteDetails>();

            if (LocalNoteSquelcher.IsSquelched(PACK_CAMPAIGN_ID))
            {
                return notes;
            }

            if (StoreOffersHolder.GetStoreOffers() == null)
            {
                return notes;
            }

            // Every placement's offers are visited, so a promotion that appears under several
            // placements yields notes for each appearance.
            foreach (IList<StoreOffer> storeOffers in StoreOffersHolder.GetStoreOffers().OffersByPlacement.Values)
            {
                foreach (StoreOffer storeOffer in storeOffers)
                {
                    if (storeOffer.Promotion == null || string.IsNullOrEmpty(storeOffer.Promotion.LocalNoteConfigKey))
                    {
                        continue;
                    }

                    string key = storeOffer.Promotion.LocalNoteConfigKey;

                    if (LocalNoteSquelcher.IsSquelched(key))
                    {
                        continue;
                    }

                    LocalNotificationsConfig.LocalNoteEntry entry = Config.ConfigForKey(key, LocalNotificationManager.NotificationCategory.PackAvailable);
                    if (entry != null)
                    {
                        // The suffixed key is written onto the entry that ConfigForKey returns, so
                        // it must be set before GetNoteDetails builds this note. Example:
                        // LocalNoteLocKey "SUMMER" gives "SUMMER_AVAIL" here and "SUMMER_EXPIRE"
                        // below.
                        entry.TextLocKey = storeOffer.Promotion.LocalNoteLocKey + PACK_AVAILABLE_SUFFIX;
                        notes.Add(GetNoteDetails(entry, DateTimeFactory.UtcNow().ToLocalTime().Date));
                    }

                    // Both lookups use the same NoteId, so this returns the same stored entry with
                    // the expiring category's default applied. The next assignment then replaces
                    // the availability suffix on it.
                    entry = Config.ConfigForKey(key, LocalNotificationManager.NotificationCategory.PackExpiring);
                    if (entry == null)
                    {
                        continue;
                    }

                    entry.TextLocKey = storeOffer.Promotion.LocalNoteLocKey + PACK_EXPIRE_SUFFIX;

                    if (storeOffer.Expiration == null)
                    {
                        continue;    
                    }

                    // The expiration is converted to local time and cut to midnight, so the note
                    // is based on the start of the expiry day.
                    notes.Add(GetNoteDetails(entry, storeOffer.Expiration.Value.ToLocalTime().Date));
                }
            }

            return notes;
        }
    }
}
