/*
 * Minimal HTTP client contract offering GET and POST, each with or without extra headers. Each
 * call returns a Cancelable for the request and reports the result through a delegate.
 */
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
	/// <summary>
	/// Header names map to lists because one header can carry several values.
	/// </summary>
	public delegate void HttpResponseDelegate(int status, IDictionary<string, List<string>> responseHeaders, string body);

	public interface IHttp
	{
		Cancelable Get(string url, HttpResponseDelegate responseDelegate);

		Cancelable Get(string url, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers);

		Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate);
		
		Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers);
	}
}
