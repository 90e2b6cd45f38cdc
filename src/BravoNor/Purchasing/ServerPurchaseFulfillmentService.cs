/*
 * Commits cash and gem purchases to the game server and turns the reply into a
 * PurchaseFulfillmentServiceResults for the caller. Each request method builds a JSON POST to the
 * persistence base URL plus an endpoint path, adds auth and version headers, and hands the request
 * to the auth-checked processor. Failures go through MapFailure, which maps three known server
 * error codes and logs any other code together with the network status. Successes publish the
 * returned purchase history summary before passing on the server's success code.
 */
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using System;

namespace BravoNor.Purchasing
{
	public class ServerPurchaseFulfillmentService : PurchaseWithCashFulfillmentService, PurchaseWithGemsFulfillmentService
	{
		private const string CASH_PATH = "v2/inventory/commitCashPurchase";

		private const string GEM_PATH = "v2/inventory/commitSoftPurchase";

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		/// <summary>
		/// Injected by name: this is the AuthChecked binding of WebRequestProcessor, not the
		/// default one.
		/// </summary>
		[Inject(WebRequestProcessorNamedType.AuthChecked)]
		public WebRequestProcessor WebRequestProcessor { private get; set; }

		[Inject]
		public WebRequestFactory WebRequestFactory { private get; set; }

		[Inject]
		public ServerEnvironment ServerEnvironment { private get; set; }

		[Inject]
		public PurchaseHistoryResultsReceivedSignal PurchaseHistoryResultsReceivedSignal { private get; set; }

		[Inject]
		public NimbleNetwork NimbleNetwork { private get; set; }

		/// <summary>
		/// Sends the platform receipt as the request body. onCompletion is invoked from whichever
		/// callback the request fires, and the receipt's PlatformSku is used only when logging an
		/// unmapped error.
		/// </summary>
		public void RequestPurchaseWithCashFulfillment(PurchaseReceipt receipt, Action<PurchaseFulfillmentServiceResults> onCompletion)
		{
			ChannelLogger.LogDebug("MTX", "[ServerPurchaseFulfillmentService] RequestCashPurchaseFulfillment");
			// The delegates capture the receipt and onCompletion, which lets the shared handlers
			// receive the SKU and callback for this call.
			Action<ServerErrorResponseDto> onFail = delegate(ServerErrorResponseDto serverErrorResponseDto)
			{
				MapFailure(receipt.PlatformSku, serverErrorResponseDto, onCompletion);
			};
			Action<PurchaseSuccessResultDtoV2> onSuccessResponse = delegate(PurchaseSuccessResultDtoV2 successResult)
			{
				OnSuccess(onCompletion, successResult);
			};
			WebRequest webRequest = WebRequestFactory.CreateSerializedJsonPostRequest<PurchaseReceipt, PurchaseSuccessResultDtoV2>(ServerEnvironment.GetBasePersistenceUrl() + "v2/inventory/commitCashPurchase", receipt, onSuccessResponse, onFail);
			// The auth and version headers are attached after creation and before Process hands
			// the request off.
			WebRequestFactory.AddAuthTokenHeaders(webRequest);
			WebRequestFactory.AddVersionsHeaders(webRequest);
			WebRequestProcessor.Process(webRequest);
		}

		/// <summary>
		/// Follows the same flow as the cash path, but the body is the gem purchase DTO, and its
		/// Sku is what an unmapped failure logs.
		/// </summary>
		public void RequestPurchaseWithGemFulfillment(CommitGemsPurchaseRequestDto requestDto, Action<PurchaseFulfillmentServiceResults> onCompletion)
		{
			ChannelLogger.LogDebug("MTX", "[ServerPurchaseFulfillmentService] RequestGemPurchaseFulfillment");
			Action<ServerErrorResponseDto> onFail = delegate(ServerErrorResponseDto serverErrorResponseDto)
			{
				MapFailure(requestDto.Sku, serverErrorResponseDto, onCompletion);
			};
			Action<PurchaseSuccessResultDtoV2> onSuccessResponse = delegate(PurchaseSuccessResultDtoV2 successResult)
			{
				OnSuccess(onCompletion, successResult);
			};
			WebRequest webRequest = WebRequestFactory.CreateSerializedJsonPostRequest<CommitGemsPurchaseRequestDto, PurchaseSuccessResultDtoV2>(ServerEnvironment.GetBasePersistenceUrl() + "v2/inventory/commitSoftPurchase", requestDto, onSuccessResponse, onFail);
			WebRequestFactory.AddAuthTokenHeaders(webRequest);
			WebRequestFactory.AddVersionsHeaders(webRequest);
			WebRequestProcessor.Process(webRequest);
		}

		/// <summary>
		/// Maps a server error to a fulfillment result. For example, ErrorInsufficientFunds becomes
		/// InsufficientFunds and ErrorVerifyingPurchase becomes RvsFail. Only codes that are not
		/// mapped are logged at error level.
		/// </summary>
		private void MapFailure(string sku, ServerErrorResponseDto responseDto, Action<PurchaseFulfillmentServiceResults> onCompletion)
		{
			ChannelLogger.LogDebug("MTX", "[ServerPurchaseFulfillmentService] Error: " + responseDto);
			switch (responseDto.ErrorCode)
			{
			case ServerErrorResponseDto.ErrorCodes.ErrorFullEntitlementsExist:
				onCompletion(PurchaseFulfillmentServiceResults.PurchasingAlreadyGranted);
				break;
			case ServerErrorResponseDto.ErrorCodes.ErrorVerifyingPurchase:
				onCompletion(PurchaseFulfillmentServiceResults.RvsFail);
				break;
			case ServerErrorResponseDto.ErrorCodes.ErrorInsufficientFunds:
				onCompletion(PurchaseFulfillmentServiceResults.InsufficientFunds);
				break;
			// Any other error code collapses to the generic Error result, after an error log.
			default:
				LogFulfillmentError(sku, responseDto);
				onCompletion(PurchaseFulfillmentServiceResults.Error);
				break;
			}
		}

		/// <summary>
		/// Logs at error level with the SKU, the current Nimble network status and the server
		/// response, so an unexpected server failure can be told apart from lost connectivity.
		/// </summary>
		private void LogFulfillmentError(string sku, ServerErrorResponseDto responseDto)
		{
			global::NimbleBridge_Network.NimbleBridge_Network_Status networkStatus = NimbleNetwork.GetNetworkStatus();
			ChannelLogger.LogError("MTX", string.Format("Purchase fullfilment error for sku:{0}, networkStatus:{1}, serverResponse:{2}", sku, networkStatus, responseDto));
		}

		/// <summary>
		/// Publishes the purchase history summary before reporting the code, so listeners already
		/// hold the updated history when the caller continues.
		/// </summary>
		private void OnSuccess(Action<PurchaseFulfillmentServiceResults> onCompletion, PurchaseSuccessResultDtoV2 successResult)
		{
			ChannelLogger.LogDebug("MTX", "[ServerPurchaseFulfillmentService] OnSuccess: " + successResult);
			PurchaseHistoryResultsReceivedSignal.Dispatch(successResult.PurchaseHistorySummary);
			// On success the server decides the result code; it is passed through unchanged.
			onCompletion(successResult.SuccessCode);
		}
	}
}
