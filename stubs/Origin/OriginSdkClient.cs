// Stands in for the Origin PC platform client (the Origin SDK behind IOriginClient), which is not
// part of this project. A plain stand-in: the SDK starts and answers at once, but nobody is signed
// in to Origin here, so the profile is not found, no entitlement or offer is held, online access is
// refused and no purchase is charged. Compiled into BravoNor.csproj, as it implements the game's
// own IOriginClient.
using System;
using System.Collections.Generic;
using BravoNor.Purchasing;

namespace BravoNor.Origin
{
    public class OriginSdkClient : IOriginClient
    {
        public void GetLocale(Action<string> callback)
        {
            callback(string.Empty);
        }

        public void GetAuthCode(Action<string, string> callback)
        {
            callback(null, "not signed in to Origin");
        }

        public void GetOriginProfile(Action<bool> onProfileAcquired)
        {
            onProfileAcquired(false);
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
            callback(false);
        }

        public void QueryEntitlements(Action<List<OriginEntitlement>, string> callback)
        {
            callback(new List<OriginEntitlement>(), null);
        }

        public void QueryOffers(Action<List<OriginOffer>, string> callback)
        {
            callback(new List<OriginOffer>(), null);
        }

        public void ReportAchievement(string id, int progress)
        {
        }

        public void RequestPurchase(string offerID, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion)
        {
            onCompletion(PlatformPurchaseServiceResults.ErrorNotCharged, null);
        }

        public void ShowAchievementUI()
        {
        }

        public string GetSerializedEntitlement(OriginEntitlement entitlement)
        {
            return string.Empty;
        }

        public void UpdateUserPresence(string localizedPresence)
        {
        }

        public bool Available { get { return true; } }

        public string EaDeviceId { get { return string.Empty; } }

        public ulong UserId { get { return 0; } }

        public string SynergyId { get { return string.Empty; } }

        public string OriginEnvironment { get { return string.Empty; } }

        public bool IsUserAuthenticated { get { return false; } }

        public bool IsProfileUnderAge { get { return false; } }

        public bool IsInGameOverlayEnabled { get { return false; } }
    }
}
