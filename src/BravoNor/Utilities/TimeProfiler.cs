using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Utilities
{
	/// <summary>
	/// Times named sections: StartSection opens one, EndSection with the same name closes it and
	/// logs how long it took. Ending a section that was never started is ignored.
	/// </summary>
	public class TimeProfiler
	{
		[Inject]
		public ChannelLogger Logger { private get; set; }

		private readonly Dictionary<string, System.Diagnostics.Stopwatch> OpenSections = new Dictionary<string, System.Diagnostics.Stopwatch>();

		public void StartSection(string sectionName)
		{
			OpenSections[sectionName] = System.Diagnostics.Stopwatch.StartNew();
		}

		public void EndSection(string sectionName)
		{
			System.Diagnostics.Stopwatch stopwatch;
			if (!OpenSections.TryGetValue(sectionName, out stopwatch))
			{
				return;
			}

			OpenSections.Remove(sectionName);
			Logger.LogDebug("PROFILER", sectionName + " took " + stopwatch.ElapsedMilliseconds + " ms");
		}
	}
}
