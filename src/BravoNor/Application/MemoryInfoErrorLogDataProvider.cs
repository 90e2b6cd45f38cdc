/*
 * Supplies one extra error-log entry, keyed "Bytes Free", that holds the current free memory in
 * bytes as a decimal string; it never returns null.
 */
using System.Collections.Generic;

namespace BravoNor.Application
{
	public class MemoryInfoErrorLogDataProvider : ICustomErrorLogDataProvider
	{
		public KeyValuePair<string, string>? GetCustomErrorLogData()
		{
			MemoryInfo memInfo = new MemoryInfo();

			long bytesFree = memInfo.GetFreeMemoryBytes();

			KeyValuePair<string, string> kvp = new KeyValuePair<string, string>("Bytes Free", bytesFree.ToString());

			return kvp;
		}
	}
}
