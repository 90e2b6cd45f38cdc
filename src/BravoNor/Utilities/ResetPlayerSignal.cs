/*
 * A Signal subclass with no payload; its own type lets injection tell it apart.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
	public class ResetPlayerSignal : Signal
	{
	}
}
