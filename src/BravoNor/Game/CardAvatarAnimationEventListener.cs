/*
 * Listener that receives animation events by integer id and can reset its state.
 */
namespace BravoNor.Game
{
	public interface CardAvatarAnimationEventListener
	{
		void HandleEvent(int eventId);

		void ResetState();
	}
}
