// Stands in for BestHTTP's HTTPResponse: the status, headers and body of a server's answer; with
// streaming on, the body comes in fragments that each callback takes with GetStreamedFragments.
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
	public class HTTPResponse
	{
		private readonly object fragmentLock = new object();
		private List<byte[]> fragments;

		internal HTTPResponse(int statusCode, string message, Dictionary<string, List<string>> headers)
		{
			StatusCode = statusCode;
			Message = message;
			Headers = headers;
		}

		public int StatusCode { get; private set; }

		public string Message { get; private set; }

		public Dictionary<string, List<string>> Headers { get; private set; }

		public bool IsSuccess
		{
			get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; }
		}

		// The whole body; null for a streamed response.
		public byte[] Data { get; internal set; }

		public string DataAsText
		{
			get { return Data == null ? null : Encoding.UTF8.GetString(Data); }
		}

		public bool IsStreamingFinished { get; internal set; }

		// Hands over the fragments that arrived since the last call, or null when there are none.
		public List<byte[]> GetStreamedFragments()
		{
			lock (fragmentLock)
			{
				List<byte[]> taken = fragments;
				fragments = null;
				return taken;
			}
		}

		// Returns true when this is the first fragment since the last hand-over.
		internal bool AddStreamedFragment(byte[] fragment)
		{
			lock (fragmentLock)
			{
				bool first = fragments == null;
				if (first)
				{
					fragments = new List<byte[]>();
				}
				fragments.Add(fragment);
				return first;
			}
		}
	}
}
