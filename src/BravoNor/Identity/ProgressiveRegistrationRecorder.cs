using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
	/// <summary>
	/// Records on the user, once, that the player signed in with an account (any authenticator
	/// besides the device's own identity), and syncs the user so the server learns it.
	/// </summary>
	public class ProgressiveRegistrationRecorder
	{
		[Inject]
		public NimbleNexus NimbleNexus { private get; set; }

		[Inject]
		public UserService UserService { private get; set; }

		[Inject]
		public ISyncCoordinator SyncCoordinator { private get; set; }

		public void RecordIfRequired()
		{
			if (!UserService.IsUserLoaded() || UserService.TagDefined(UserTag.ProgressiveRegistrationRecorded))
			{
				return;
			}

			var authenticators = NimbleNexus.GetLoggedInAuthenticators();
			if (authenticators == null || authenticators.Count == 0)
			{
				return;
			}

			UserService.Tag(UserTag.ProgressiveRegistrationRecorded);
			UserService.Save();
			SyncCoordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.IfDelta);
			SyncCoordinator.SyncData();
		}
	}
}
