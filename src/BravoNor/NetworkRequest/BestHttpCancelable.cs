/*
 * Lets a caller cancel one BestHTTP request by aborting and disposing it, and records that it was
 * cancelled.
 */
using BestHTTP;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.NetworkRequest
{
	public class BestHttpCancelable : Cancelable
	{
		private readonly HTTPRequest Request;
		private bool Cancelled;
		
		public BestHttpCancelable(HTTPRequest request)
		{
			Request = request;
		}
		
		public void Cancel()
		{
			// The flag is set before Abort so that the wrapper's finish callback, which checks
			// IsCancelled first, drops the aborted request's outcome.
			Cancelled = true;
			Request.Abort();
			Request.Dispose();
		}

		public bool IsCancelled()
		{
			return Cancelled;
		}
		
		public bool IsRetrying
		{
			get{ return false; }
		}
	}
}
