/*
 * A parameterless signal type with no members of its own.
 */
using strange.extensions.signal.impl;
namespace BravoNor.Game
{
	public class WaitForDisconnectedOpponentSignal : Signal
	{
		public WaitForDisconnectedOpponentSignal()
		{
		}
	}
}
