/*
 * Handle to an in-flight operation that can be canceled and reports whether it is retrying.
 */
namespace BravoNor.Multiplayer.Networking
{
	public interface Cancelable
	{
		void Cancel();
		bool IsRetrying { get; }
	}
}
