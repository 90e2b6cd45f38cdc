/*
 * Holds the URL of the most recent WWW request as a plain settable property with no checks.
 */
using BravoNor.NetworkRequest;

namespace BravoNor.Application
{
	public class LastWwwRequestTracker : ILastWwwRequestTracker
	{
		public LastWwwRequestTracker()
		{
		}

		public string LastWwwRequestUrl { get; set; }
	}
}
