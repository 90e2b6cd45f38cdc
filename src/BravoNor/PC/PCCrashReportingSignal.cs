using strange.extensions.signal.impl;

namespace BravoNor.PC
{
	/// <summary>
	/// Starts crash reporting on the PC build.
	/// </summary>
	public class PCCrashReportingSignal : Signal
	{
	}
}
