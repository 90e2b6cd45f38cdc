namespace BravoNor.Cheats
{
	/// <summary>
	/// Holds information about the current/last time something was sampled.
	/// </summary>
	public class ProcessInfo
	{
		// Creates an instance of the ProcessInfo class for
		// the given process id.
		public ProcessInfo(int id, double cpuUsage)
		{
			ProcessId = id;
			CpuUsage = cpuUsage;
			OldCpuUsage = 0;
		}

		// The amount of cpu usage.
		public double CpuUsage { get; set; }

		// The process id of this ProcessInfo.
		public int ProcessId { get; set; }

		// The amount of cpu usage the last time it was checked.
		public double OldCpuUsage { get; set; }
	}
}
