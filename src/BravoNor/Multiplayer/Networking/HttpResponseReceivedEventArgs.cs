/*
 * Carries one HTTP response's status, headers and body to ResponseReceived subscribers. The header
 * dictionary is stored as given, not copied.
 */
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
	public class HttpResponseReceivedEventArgs : System.EventArgs {

		public HttpResponseReceivedEventArgs(int status, IDictionary<string, List<string>> responseHeaders, string responseBody) {
			Status = status;
			ResponseHeaders = responseHeaders;
			ResponseBody = responseBody;
		}

		public int Status { get; private set; }

		public IDictionary<string, List<string>> ResponseHeaders { get; private set; }

		public string ResponseBody { get; private set; }
	}
}
