using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

namespace BravoNor.Identity
{
	/// <summary>
	/// Sends the user's pending changes (the delta) to the server as one batch and takes the user
	/// the server returns. The batch is kept in its own file until the server confirms it, so a
	/// batch cut off by a crash or a failure is sent again, with its batch id, on the next sync.
	/// </summary>
	public class SyncUserCommand : TimedCommand
	{
		[Inject]
		public SyncRequest SyncRequest { private get; set; }

		[Inject]
		public UserSyncPersister SyncPersister { private get; set; }

		[Inject]
		public UserDeltaHolder UserDeltaHolder { private get; set; }

		[Inject]
		public UserService UserService { private get; set; }

		[Inject(WebRequestProcessorNamedType.AuthChecked)]
		public WebRequestProcessor WebRequestProcessor { private get; set; }

		[Inject]
		public WebRequestFactory WebRequestFactory { private get; set; }

		[Inject]
		public ServerEnvironment ServerEnvironment { private get; set; }

		[Inject]
		public NimbleNetwork NimbleNetwork { private get; set; }

		[Inject]
		public GuidGenerator GuidGenerator { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		protected override void OnExecute()
		{
			if (!NimbleNetwork.IsNetworkStatusOk())
			{
				ChannelLogger.LogDebug("PERSISTENCE", "[SyncUserCommand] Offline");
				SyncRequest.OnCompletion(false);
				return;
			}

			if (SyncRequest.LevelRequired == SyncLevelRequired.IfDelta && !SyncPersister.FileExists() && !UserDeltaHolder.GetUserDelta().NeedsSync())
			{
				ChannelLogger.LogDebug("PERSISTENCE", "[SyncUserCommand] Nothing to sync");
				SyncRequest.OnCompletion(true);
				return;
			}

			Retain();
			DoSync();
		}

		private void DoSync()
		{
			User syncUser;
			if (SyncPersister.FileExists())
			{
				syncUser = SyncPersister.LoadOrCreate();
			}
			else
			{
				syncUser = UserDeltaHolder.GetUserDelta();
				syncUser.BatchIdentifier = GuidGenerator.GenerateGuid();
				SyncPersister.Write(syncUser);
				UserDeltaHolder.ClearUserDelta();
			}

			string url = string.Format("{0}v1/user/sync", ServerEnvironment.GetBasePersistenceUrl());
			WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<User, User>(url, syncUser, HandleSuccess, HandleFailure);
			request.HeaderProviders.Add(new BatchIdentifierWebRequestHeaderProvider(syncUser.BatchIdentifier));
			WebRequestFactory.AddAuthTokenHeaders(request);
			WebRequestFactory.AddVersionsHeaders(request);
			WebRequestProcessor.Process(request);
		}

		private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
		{
			ChannelLogger.LogDebug("PERSISTENCE", "[SyncUserCommand] HandleFailure: " + serverErrorResponseDto);
			SyncRequest.OnCompletion(false);
			Release();
		}

		private void HandleSuccess(User fromServer)
		{
			SyncPersister.Delete();

			// Changes made while the request was in flight go as the next batch; only the last
			// answer is taken, as the earlier ones predate them.
			if (UserDeltaHolder.GetUserDelta().NeedsSync())
			{
				DoSync();
				return;
			}

			UserService.AcceptUserFromServer(fromServer);
			SyncRequest.OnCompletion(true);
			Release();
		}
	}
}
