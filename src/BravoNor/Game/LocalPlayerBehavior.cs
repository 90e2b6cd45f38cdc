using BravoNor.Engine;

namespace BravoNor.Game
{
	/// <summary>
	/// Player behavior for the local player that ignores blocking effects.
	/// </summary>
	public class LocalPlayerBehavior : PlayerBehavior
	{
		public void RespondToBlockingEffect(Effect blockingEffect)
		{
			// Local players don't want to respond to blocking effects since that disables
			// their click-elsewhere-to-deselect functionality. 
		}
	}
}
