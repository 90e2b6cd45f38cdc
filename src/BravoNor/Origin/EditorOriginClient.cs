/*
 * Gives IOriginClient canned answers; OriginBinder binds it when running in the editor. Each
 * callback method calls its callback directly, before returning, so commands that retain and then
 * wait get their release at once. Entitlement and offer queries return empty lists with a null
 * error, so OriginRecoveredTransactionHandler takes its success path but registers nothing.
 * Purchases always end as not charged.
 */
using System;
using System.Collections.Generic;
using BravoNor.Purchasing;

namespace BravoNor.Origin
{
    public class EditorOriginClient : IOriginClient
    {
        public EditorOriginClient()
        {
        }

        public void GetLocale(Action<String> callback)
        {
            callback("en_US");
        }

        public void GetAuthCode(Action<String, String> callback)
        {
            // Both the auth code and its second value are null here, so callers must cope with
            // null strings.
            callback(null, null);
        }

        public void GetOriginProfile(Action<bool> onProfileAcquired)
        {
            onProfileAcquired(true);
        }

        public void GetOriginSettings(Action callback)
        {
            callback();
        }

        public bool InitializeOrigin()
        {
            return true;
        }

        public void QueryOnlineAccess(Action<bool> callback)
        {
            callback(true);
        }

        public void QueryEntitlements(Action<List<OriginEntitlement>, String> callback)
        {
            // A null error with an empty list means the recovery handler still fetches the catalog
            // and then loops zero times.
            callback(new List<OriginEntitlement>(), null);
        }

        public void QueryOffers(Action<List<OriginOffer>, String> callback)
        {
            callback(new List<OriginOffer>(), null);
        }

        public void ReportAchievement(String id, int progress)
        {
            /* no-op */
        }

        public void RequestPurchase(string offerID, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion)
        {
            // The receipt is null, so purchase flows in the editor always take the not-charged
            // branch and never read a receipt.
            onCompletion(PlatformPurchaseServiceResults.ErrorNotCharged, null);
        }

        public void ShowAchievementUI()
        {
            /* no-op */
        }

        public String GetSerializedEntitlement(OriginEntitlement entitlement)
        {
            // An empty string goes into a receipt's AdditionalInfo if one is ever built from this
            // client.
            return String.Empty;
        }

        public void UpdateUserPresence(string localizedPresence)
        {
            /* no-op */
        }

        public bool Available
        {
            get
            {
                return true;
            }
        }

        public String EaDeviceId
        {
            get
            {
                return "WINDOWS_EDITOR";
            }
        }

        public ulong UserId
        {
            get
            {
                // With a user id of 0, ShowDrateDorUpsellCommand's PlayerPrefs key is
                // "0.HasSeenUpsell" for every editor session.
                return 0;
            }
        }

        public String SynergyId
        {
            get
            {
                return "WINDOWS_EDITOR";
            }
        }

        public String OriginEnvironment
        {
            get
            {
                return "integration";
            }
        }

        public bool IsUserAuthenticated
        {
            get
            {
                // Authenticated and not under age, so GetOriginAgeCommand passes the configured
                // compliance age through.
                return true;
            }
        }

        public bool IsProfileUnderAge
        {
            get
            {
                return false;
            }
        }

        public bool IsInGameOverlayEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
