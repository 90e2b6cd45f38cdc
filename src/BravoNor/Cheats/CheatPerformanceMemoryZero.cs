/*
 * Memory reader that always reports zero resident usage.
 */
using UnityEngine;

namespace BravoNor.Cheats
{
	public class CheatPerformanceMemoryZero : CheatPerformanceMemory
	{
		public CheatPerformanceMemoryZero ()
		{
		}

		public long GetResidentMemoryUsage ()
		{
			return 0;
		}
	}
}
