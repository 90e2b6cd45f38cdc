/*
 * Starts push registration from the player's identity, birth date and stored preferences. The
 * birth date becomes epoch seconds, or 0 when it is unknown. The sandbox flag is always false.
 * Notifications are enabled only when local data both allows them and marks the player
 * age-compliant. Every bridge callback is NoOpDelegate, so registration and tracking results are
 * ignored.
 */
using BravoNor.AgeGate;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.LocalDataStore;
using BravoNor.Identity;

namespace BravoNor.PushNotifications
{
	public class PushNotificationService
	{
		[Inject]
		public NimblePush NimblePush { private get; set; }
		[Inject]
        public IdentityProvider IdentityProvider { private get; set; }
		[Inject]
		public AgeValidationService AgeValidationService { private get; set; }
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

		public virtual void StartService()
		{
			var userAlias = IdentityProvider.GetIdentity();
			var birthDate = AgeValidationService.GetBirthDate();
            // A missing birth date is sent as 0 rather than being left out.
            double dateOfBirth = birthDate.HasValue ? DateTimeUtils.ToEpochTimeSeconds(birthDate.Value) : 0;

			var useSandbox = ShouldUseSandbox();
			var sendNotifications = ShouldSendNotifications();

			ChannelLogger.LogVerbose("NOTES", $"Registering for push notifications - sendNotifications: {sendNotifications}, useSandbox: {useSandbox}");

			NimblePush.Start(userAlias, dateOfBirth, useSandbox, sendNotifications, NoOpDelegate, NoOpDelegate, NoOpDelegate, NoOpDelegate);
		}
		
		/// <summary>
		/// Both flags must be true; if either is false the bridge is started disabled.
		/// </summary>
		bool ShouldSendNotifications()
        {
            return LocalDataProvider.GetLocalData().SendNotifications && LocalDataProvider.GetLocalData().IsAgeCompliant;
        }

        bool ShouldUseSandbox()
        {
	        return false;
        }
		
		/// <summary>
		/// One signature serves all four delegate parameters, so every callback type must accept an
		/// int and a string.
		/// </summary>
		void NoOpDelegate (int notUsedInt, string notUsedString)
		{
		}
	}
}
