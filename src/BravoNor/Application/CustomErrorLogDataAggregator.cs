using System.Collections.Generic;

namespace BravoNor.Application
{
	/// <summary>
	/// Asks the providers in the order they were added; a later provider's key replaces an earlier
	/// one's, and a provider with nothing to add is skipped.
	/// </summary>
	public class CustomErrorLogDataAggregator : ICustomErrorLogDataAggregator
	{
		private readonly List<ICustomErrorLogDataProvider> Providers = new List<ICustomErrorLogDataProvider>();

		public void AddProvider(ICustomErrorLogDataProvider provider)
		{
			Providers.Add(provider);
		}

		public Dictionary<string, string> GetCustomErrorLogData()
		{
			Dictionary<string, string> data = new Dictionary<string, string>();
			foreach (ICustomErrorLogDataProvider provider in Providers)
			{
				KeyValuePair<string, string>? entry = provider.GetCustomErrorLogData();
				if (entry.HasValue)
				{
					data[entry.Value.Key] = entry.Value.Value;
				}
			}
			return data;
		}
	}
}
