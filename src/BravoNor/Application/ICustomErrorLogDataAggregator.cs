using System.Collections.Generic;

namespace BravoNor.Application
{
	/// <summary>
	/// Gathers the data of every added provider for an error report.
	/// </summary>
	public interface ICustomErrorLogDataAggregator
	{
		void AddProvider(ICustomErrorLogDataProvider provider);

		Dictionary<string, string> GetCustomErrorLogData();
	}
}
