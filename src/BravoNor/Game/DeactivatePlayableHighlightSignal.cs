/*
 * Payload-free Strange signal; listeners registered on it are called with no arguments.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class DeactivatePlayableHighlightSignal : Signal
	{
	}
}
