/*
 * Declares a parameterless strange signal type named for a forced turn end. TurnTimerBinder binds
 * it as a singleton.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class TurnForcedToEndSignal : Signal
	{
	}
}
