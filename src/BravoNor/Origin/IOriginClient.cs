/*
 * Holds the entitlement and offer records and the client contract that every Origin command uses.
 * Results come back through callbacks; the query callbacks also pass an error string. OriginBinder
 * picks EditorOriginClient in the editor and the SDK client elsewhere, as one singleton shared
 * across contexts.
 */
using System;
using System.Collections.Generic;
namespace BravoNor.Origin
{
    public class OriginEntitlement
    {
        public string Type;
        /// <summary>
        /// Joined with EntitlementId as "id-version" to form a recovered purchase's transaction id,
        /// e.g. "abc" and 3 give "abc-3".
        /// </summary>
        public int Version;
        public string LastModifiedDate;
        public string GrantDate;
        public string Expiration;
        /// <summary>
        /// The recovery handler only turns entitlements with a use count above 0 into receipts.
        /// </summary>
        public int UseCount;
        public string ResourceId;
        public string Group;
        /// <summary>
        /// Recovery needs this to start with "FULFILL"; it is dereferenced without a null check.
        /// </summary>
        public string EntitlementTag;
        public string EntitlementId;
        /// <summary>
        /// Copied into the recovered receipt's PlatformSku.
        /// </summary>
        public string ItemId;
    }

    public class OriginOffer
    {
        public string Type;
        public string Currency;
        public bool bIsDiscounted;
        public double Price;
        public string LocalizedPrice;
        public double OriginalPrice;
        public string LocalizedOriginalPrice;
        public int InventoryCap;
        public int InventorySold;
        public int InventoryAvailable;
        public ulong DownloadSize;
        public string OfferId;
        public string Name;
        public string Description;
        public string ImageId;
        public bool bIsOwned;
        public bool bHidden;
        public bool bCanPurchase;
        public string PurchaseDate;
        public string DownloadDate;
        public string PlayableDate;
    }

    public interface IOriginClient
    {
        void GetLocale(Action<string> callback);
        void GetAuthCode(Action<String, String> callback);
        void GetOriginProfile(Action<bool> onProfileAcquired);
        void GetOriginSettings(Action callback);
        bool InitializeOrigin();
        void QueryOnlineAccess(Action<bool> callback);
        /// <summary>
        /// OriginRecoveredTransactionHandler treats a null or empty error string as success.
        /// </summary>
        void QueryEntitlements(Action<List<OriginEntitlement>, string> callback);
        void QueryOffers(Action<List<OriginOffer>, string> callback);
        void ReportAchievement(string id, int progress);
        void RequestPurchase(string offerID, Action<Purchasing.PlatformPurchaseServiceResults, Purchasing.PurchaseReceipt> onCompletion);
        void ShowAchievementUI();
        /// <summary>
        /// The result becomes the recovered receipt's AdditionalInfo.
        /// </summary>
        String GetSerializedEntitlement(OriginEntitlement entitlement);
        void UpdateUserPresence(string localizedPresence);

        /// <summary>
        /// GetOriginLocale polls this every frame until it is true; GetOriginSettingsCommand skips
        /// its request while it is false.
        /// </summary>
        bool Available { get; }
        String EaDeviceId { get; }
        /// <summary>
        /// Keys the per-user "seen upsell" flag in PlayerPrefs.
        /// </summary>
        ulong UserId { get; }
        String SynergyId { get; }
        String OriginEnvironment { get; }
        bool IsUserAuthenticated { get; } //user logged in origin or not
        /// <summary>
        /// When true, GetOriginAgeCommand stores age 1 instead of the compliance age.
        /// </summary>
        bool IsProfileUnderAge { get; }
        bool IsInGameOverlayEnabled { get; } //in-game overlay enabled by user from origin client settings
    }
}
