/*
 * Client for a platform service. It exposes read-only account and environment properties, an
 * initialization call, and callback-based queries for locale, auth code, profile, settings, online
 * access, entitlements and offers. It also updates presence, reports achievements, requests
 * purchases and serializes entitlements.
 */
using System;
using System.Collections.Generic;
using BravoNor.Purchasing;

namespace BravoNor.Origin
{
	public interface IOriginClient
	{
		bool Available{ get; }
		string EaDeviceId{ get; }
		ulong UserId{ get; }
		string SynergyId{ get; }
		string OriginEnvironment{ get; }
		bool IsUserAuthenticated{ get; }
		bool IsProfileUnderAge{ get; }
		bool IsInGameOverlayEnabled{ get; }

		bool InitializeOrigin ();
		void GetLocale( Action<string> callback );
		void GetAuthCode ( Action<string, string> callback );
		void GetOriginProfile( System.Action<bool> onProfileAcquired);
		void GetOriginSettings( System.Action callback);
		void QueryOnlineAccess( System.Action<bool> callback );
		/// <summary>
		/// Both this query and QueryOffers pass a list and a string to their callback.
		/// </summary>
		void QueryEntitlements( Action<List<OriginEntitlement>, string> callback );
		void QueryOffers( Action<List<OriginOffer>, string> callback );
		void UpdateUserPresence( string localizedPresence );
		void ReportAchievement (string id, int progress);
        /// <summary>
        /// Reports the same result enum and receipt as PlatformPurchaseService.RequestPurchase.
        /// </summary>
        void RequestPurchase(string offerID, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion);
        void ShowAchievementUI ();
		string GetSerializedEntitlement(OriginEntitlement entitlement);
	}
}
