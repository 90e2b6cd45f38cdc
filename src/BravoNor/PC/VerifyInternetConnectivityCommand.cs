/*
 * Check for general internet access that requests a fixed external URL and holds the command until
 * the request succeeds. The response body is ignored, and any success releases the command. A
 * failure shows the same retry-or-quit box as the backend check, but with a fixed no-internet text
 * key, because the error's status code is not read here.
 */
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine.Dtos;

using UnityEngine;

namespace BravoNor.PC
{
	public class VerifyInternetConnectivityCommand : BaseNetworkCheck
	{
		private const string K_GOOGLE_URL= "http://www.google.com";

		public VerifyInternetConnectivityCommand()
		{
		}

		[Inject]
		public WebRequestFactory WebRequestFactory { get; set; }

		[Inject]
		public WebRequestProcessor WebRequestProcessor { get; set; }

		[Inject]
		public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { get; set; }

		protected override void CheckNetwork()
		{
			var managerRequest = WebRequestFactory.CreateStringGetRequest(K_GOOGLE_URL, OnServerCheck, OnServerCheckFailed);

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
				MessageText = "NETWORK_ERROR_NO_INTERNET",
				YesButtonText = "RETRY",
				NoButtonText = "CLOSE",
				OnYesButtonTapped = OnRetry,
				OnNoButtonTapped = OnQuit
			};

			ShowGenericYesNoMessageBoxSignal.Dispatch(paramaters);
		}
	}
}
