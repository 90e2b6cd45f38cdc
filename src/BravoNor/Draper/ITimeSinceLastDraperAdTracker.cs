/*
 * Read-only contract reporting whole minutes since an ad was last shown.
 */
namespace BravoNor.Draper
{
	public interface ITimeSinceLastDraperAdTracker
	{
		int MinutesSinceLastAdShown { get; }
	}
}
