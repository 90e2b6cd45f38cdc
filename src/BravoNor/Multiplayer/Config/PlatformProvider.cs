/*
 * Reports the current platform name, which both header providers read.
 */
namespace BravoNor.Multiplayer.Config
{
	public interface PlatformProvider
	{
		string GetCurrentPlatformString();
	}
}
