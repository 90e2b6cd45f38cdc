/*
 * Fetches the player info summary from the persistence server, stores its purchase history summary
 * locally, and reports the outcome through the injected SyncRequest. When the network status is
 * not OK, it reports failure at once without retaining itself. Otherwise it retains itself, sends
 * a JSON GET with auth headers, and releases after either callback.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

namespace BravoNor.Purchasing
{
	public class SyncPurchaseHistorySummaryCommand : TimedCommand
	{
		[Inject]
		public PurchaseHistoryProvider PurchaseHistoryProvider { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public NimbleNetwork NimbleNetworkWrapper { private get; set; }

		[Inject]
		public SyncRequest SyncRequest { private get; set; }

		[Inject]
		public ServerEnvironment ServerEnvironment { private get; set; }

		[Inject]
		public WebRequestFactory WebRequestFactory { private get; set; }

		[Inject(WebRequestProcessorNamedType.AuthChecked)]
		public WebRequestProcessor WebRequestProcessor { private get; set; }

		protected override void OnExecute()
		{
			ChannelLogger.LogDebug("PERSISTENCE", "[SyncPurchaseHistorySummaryCommand] Execute");
			// The offline check comes before Retain, so this early return needs no Release.
			if (!NimbleNetworkWrapper.IsNetworkStatusOk())
			{
				ChannelLogger.LogDebug("PERSISTENCE", "[SyncPurchaseHistorySummaryCommand] Offline");
				SyncRequest.OnCompletion(success: false);
				return;
			}
			Retain();
			DoSync();
		}

		private void DoSync()
		{
			string url = GenerateUrl();
			// The response is deserialized as a PlayerInfoSummaryDto, and only its
			// PurchaseHistorySummary is used.
			WebRequest request = WebRequestFactory.CreateSerializedJsonGetRequest(url, delegate(PlayerInfoSummaryDto fromServer)
			{
				HandleSuccess(fromServer);
			}, delegate(ServerErrorResponseDto serverErrorResponseDto)
			{
				HandleFailure(serverErrorResponseDto);
			});
			WebRequestFactory.AddAuthTokenHeaders(request);
			WebRequestFactory.AddVersionsHeaders(request);
			WebRequestProcessor.Process(request);
		}

		private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
		{
			ChannelLogger.LogDebug("PERSISTENCE", "[SyncPurchaseHistorySummaryCommand] HandleFailure: " + serverErrorResponseDto);
			SyncRequest.OnCompletion(success: false);
			Release();
		}

		private void HandleSuccess(PlayerInfoSummaryDto fromServer)
		{
			ChannelLogger.LogVerbose("PERSISTENCE", "[SyncPurchaseHistorySummaryCommand] HandleSuccess received " + fromServer);
			// The local history is updated before success is reported, so whoever requested the
			// sync already sees the new summary.
			PurchaseHistoryProvider.UpdateLocalHistory(fromServer.PurchaseHistorySummary);
			SyncRequest.OnCompletion(success: true);
			ChannelLogger.LogDebug("PERSISTENCE", "[SyncPurchaseHistorySummaryCommand] HandleSuccess done");
			Release();
		}

		private string GenerateUrl()
		{
			// The path is appended directly, so the base URL must end with a separator for the
			// result to be a valid path.
			return string.Format("{0}v2/playerInfo", ServerEnvironment.GetBasePersistenceUrl());
		}
	}
}
