/*
 * Holds only a cancellation flag. UnityResourceLoader checks it before invoking a load callback.
 */
namespace BravoNor
{
	public class UnityResourceLoadRequest : ResourceLoadRequest
	{
		private bool Canceled;

		public void Cancel()
		{
			Canceled = true;
		}

		public bool IsCanceled()
		{
			return Canceled;
		}
	}
}
