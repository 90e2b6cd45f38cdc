using System.Collections.Generic;

namespace BravoNor.Application
{
	/// <summary>
	/// One piece of data added to an error report, or null when there is none to add.
	/// </summary>
	public interface ICustomErrorLogDataProvider
	{
		KeyValuePair<string, string>? GetCustomErrorLogData();
	}
}
