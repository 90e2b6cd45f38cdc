// Stands in for BestHTTP's HTTPMethods, HTTPRequestStates and OnRequestFinishedDelegate.
namespace BestHTTP
{
	public enum HTTPMethods
	{
		Get,
		Post
	}

	public enum HTTPRequestStates
	{
		Initial,
		Processing,
		Finished,
		Error,
		Aborted,
		ConnectionTimedOut,
		TimedOut
	}

	// Called when a request ends (response is null unless the server answered), and, with
	// streaming on, also each time new fragments of the body have arrived.
	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
