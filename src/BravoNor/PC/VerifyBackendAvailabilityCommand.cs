/*
 * Check that the multiplayer backend answers a health request before the command completes. It
 * sends a GET to the base multiplayer URL plus "/health". Any successful response releases the
 * retained command. A failure shows a yes/no box whose text key ends with the error's status code;
 * retry sends the request again and close quits the app.
 */
using BravoNor.NetworkRequest;
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine.Dtos;

using UnityEngine;

namespace BravoNor.PC
{
	public class VerifyBackendAvailabilityCommand : BaseNetworkCheck
	{
		public VerifyBackendAvailabilityCommand()
		{
		}

		[Inject]
		public WebRequestFactory WebRequestFactory { get; set; }

		[Inject]
		public WebRequestProcessor WebRequestProcessor { get; set; }

		[Inject]
		public ServerEnvironment ServerEnvironment { get; set; }

		[Inject]
		public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { get; set; }

		protected override void CheckNetwork()
		{
			var managerRequest = WebRequestFactory.CreateStringGetRequest(ServerEnvironment.GetBaseMultiplayerUrl() + "/health", OnServerCheck, OnServerCheckFailed);

			WebRequestProcessor.Process(managerRequest);
		}

		private void OnServerCheck(string response)
		{
			Release();
		}

		private void OnServerCheckFailed(ServerErrorResponseDto error)
		{
			var paramaters = new GenericYesNoMessageBoxParameters
			{
				MessageBoxName = K_SCREEN_NAME,
				MessageText = "NETWORK_ERROR_" + error.StatusCode,
				YesButtonText = "RETRY",
				NoButtonText = "CLOSE",
				OnYesButtonTapped = OnRetry,
				OnNoButtonTapped = OnQuit
			};

			ShowGenericYesNoMessageBoxSignal.Dispatch(paramaters);
		}
	}
}
