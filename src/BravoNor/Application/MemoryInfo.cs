/*
 * Reports free memory by scaling meminfo.minf.memfree by 1024, or returns -1 when getMemInfo
 * fails.
 */
using UnityEngine;

namespace BravoNor.Application
{
	public class MemoryInfo
	{
		public long GetFreeMemoryBytes() {
			bool haveMemInfo = meminfo.getMemInfo ();
			if (haveMemInfo == false) {
				return -1;
			}
			return meminfo.minf.memfree * 1024;
		}
	}
}
