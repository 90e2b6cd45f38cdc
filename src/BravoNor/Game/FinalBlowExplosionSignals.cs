using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	/// <summary>
	/// Shows the final blow's explosion on the local player's hero.
	/// </summary>
	public class ShowLocalFinalBlowExplosionSignal : Signal
	{
	}

	/// <summary>
	/// Shows the final blow's explosion on the opponent's hero.
	/// </summary>
	public class ShowOpponentFinalBlowExplosionSignal : Signal
	{
	}
}
