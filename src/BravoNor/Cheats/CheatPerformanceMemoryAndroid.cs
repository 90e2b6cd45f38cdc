/*
 * Reads resident memory usage through a Java object that is created once in the constructor and
 * whose getUsedMemorySize method is called on each request.
 */
using UnityEngine;

namespace BravoNor.Cheats
{
	public class CheatPerformanceMemoryAndroid : CheatPerformanceMemory
	{
        private AndroidJavaObject javaPerformanceMemeoryObject;

		public CheatPerformanceMemoryAndroid ()
		{
			javaPerformanceMemeoryObject = new AndroidJavaObject ("com.lanronix.performancememory.PerformanceMemory");
		}

		public long GetResidentMemoryUsage ()
		{
			return javaPerformanceMemeoryObject.Call<long> ("getUsedMemorySize");
		}
	}
}
