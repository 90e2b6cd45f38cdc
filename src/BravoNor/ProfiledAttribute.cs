using System;

namespace BravoNor
{
	/// <summary>
	/// Marks a method whose running time is worth watching in a profiler. It changes nothing at
	/// run time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
	public class ProfiledAttribute : Attribute
	{
	}
}
