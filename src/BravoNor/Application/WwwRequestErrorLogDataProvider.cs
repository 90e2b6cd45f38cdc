using System.Collections.Generic;

namespace BravoNor.Application
{
	/// <summary>
	/// Adds the last web request's address to an error report, once a request was made.
	/// </summary>
	public class WwwRequestErrorLogDataProvider : ICustomErrorLogDataProvider
	{
		public const string KEY = "LastWwwRequestUrl";

		[Inject]
		public ILastWwwRequestTracker LastWwwRequestTracker { private get; set; }

		public KeyValuePair<string, string>? GetCustomErrorLogData()
		{
			if (string.IsNullOrEmpty(LastWwwRequestTracker.LastWwwRequestUrl))
			{
				return null;
			}
			return new KeyValuePair<string, string>(KEY, LastWwwRequestTracker.LastWwwRequestUrl);
		}
	}
}
