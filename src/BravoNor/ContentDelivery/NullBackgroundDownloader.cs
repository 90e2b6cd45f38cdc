/*
 * A background downloader that does nothing: Start and Stop are empty and Busy is always false.
 */
namespace BravoNor.ContentDelivery
{
	public class NullBackgroundDownloader : BackgroundDownloader
	{
		public bool Busy => false;

		public void Stop()
		{
		}

		public void Start()
		{
		}
	}
}
