/*
 * Starts and stops background downloading; Busy exposes a busy flag.
 */
namespace BravoNor.ContentDelivery
{
	public interface BackgroundDownloader
	{
		bool Busy { get; }
		void Stop();
		void Start();
	}
}
