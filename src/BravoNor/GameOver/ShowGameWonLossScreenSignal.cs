using BravoNor.Engine;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Carries the faction the local player played as and whether the game was won.
	/// </summary>
	public class ShowGameWonLossScreenSignal : Signal<FactionType, bool>
	{
	}
}
