/*
 * A handle for a pending load that can be canceled and then asked whether it was.
 */
namespace BravoNor
{
	public interface ResourceLoadRequest
	{
		void Cancel();
		bool IsCanceled();
	}
}
