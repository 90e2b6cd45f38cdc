/*
 * Handles an identity change by first dispatching the invalid-player-data signal, then
 * disconnecting the friends notification, presence and messaging services.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class IdentityChangedCommand : Command
	{
		[Inject]
		public InitiateRefetchOfSocialDataSignal InitiateRefetchOfSocialData
		{
			private get;
			set;
		}
		[Inject]
		public NimbleMessagingService MessagingService
		{
			get;
			set;
		}
		[Inject]
		public InitiateInvalidPlayerDataSignal InitiateInvalidPlayerData
		{
			get;
			set;
		}
		public override void Execute()
		{
			this.InvalidatePlayerData();
			// Runs after invalidation. MessagingService.Disconnect also removes its listeners and
			// clears its connected flag, so a later Connect is not skipped.
			this.DisconnectFromServices();
		}
		private void InvalidatePlayerData()
		{
			this.InitiateInvalidPlayerData.Dispatch();
		}
		private void DisconnectFromServices()
		{
			IxlaRiaWrapper.Instance.DisconnectFromFriendsNotificationService();
			IxlaRiaWrapper.Instance.DisconnectFromPresenceService();
			this.MessagingService.Disconnect();
		}
	}
}
