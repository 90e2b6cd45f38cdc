/*
 * Loads a text file over the web by creating a string GET request and passing it to the injected
 * processor.
 */
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Common
{
	public class WebTextFileLoader : TextFileLoader
	{
		[Inject]
		public WebRequestFactory WebRequestFactory { private get; set; }

		[Inject]
		public WebRequestProcessor WebRequestProcessor { private get; set; }

		public override void LoadFile(string path)
		{
			WebRequest webRequest = WebRequestFactory.CreateStringGetRequest(path, HandleRequestSuccess, HandleRequestFailure);
			webRequest.DontUseUnity = false;
			WebRequestProcessor.Process(webRequest);
		}

		private void HandleRequestSuccess(string response)
		{
			// Text is assigned before SuccessSignal fires, so listeners can read the loaded
			// contents.
			Text = response;
			SuccessSignal.Dispatch();
		}

		private void HandleRequestFailure(ServerErrorResponseDto errorDto)
		{
			// Only the error DTO's string form reaches failure listeners.
			FailureSignal.Dispatch(errorDto.ToString());
		}
	}
}
