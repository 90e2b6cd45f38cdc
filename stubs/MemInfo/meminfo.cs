// Stands in for the Android memory-info plugin (global meminfo): getMemInfo reads the system's
// free memory, in kilobytes, into minf. Here it comes from /proc/meminfo where the machine has it.
using System.IO;

public static class meminfo
{
	public struct meminf
	{
		public long memfree;
	}

	public static meminf minf;

	// False when the figure cannot be read.
	public static bool getMemInfo()
	{
		const string path = "/proc/meminfo";
		if (!File.Exists(path))
		{
			return false;
		}
		var read = new meminf();
		foreach (string line in File.ReadAllLines(path))
		{
			string[] parts = line.Split(new[] { ':', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			long value;
			if (parts.Length < 2 || !long.TryParse(parts[1], out value))
			{
				continue;
			}
			switch (parts[0])
			{
				case "MemFree": read.memfree = value; break;
			}
		}
		minf = read;
		return true;
	}
}
