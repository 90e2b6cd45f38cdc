/*
 * Creates the resident memory reader and returns the Android-backed one; the method is virtual, so
 * a subclass can return another.
 */
using UnityEngine;

namespace BravoNor.Cheats
{
	public class CheatPerformanceMemeoryFactory
	{
		public CheatPerformanceMemeoryFactory ()
		{
		}

		public virtual CheatPerformanceMemory GetCheatPerformanceMemory ()
		{
			return new CheatPerformanceMemoryAndroid ();
		}
	}
}
