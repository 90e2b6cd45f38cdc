using System.Collections.Generic;

namespace BravoNor.AutomationServer
{
	/// <summary>
	/// Timings gathered for automation and the performance cheats: named spans (several a name),
	/// the time each timing step was reached, and the streaming-audio copy duration.
	/// </summary>
	public class AutomationServerData
	{
		public readonly Dictionary<string, List<float>> Timings = new Dictionary<string, List<float>>();

		public readonly Dictionary<string, float> TimingSteps = new Dictionary<string, float>();

		public float CopyStreamingAudioFromAssetBundleDuration;
	}
}
