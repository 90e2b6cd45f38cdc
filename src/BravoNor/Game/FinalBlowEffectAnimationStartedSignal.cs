using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	/// <summary>
	/// The blow that ends the game has started to play.
	/// </summary>
	public class FinalBlowEffectAnimationStartedSignal : Signal
	{
	}
}
