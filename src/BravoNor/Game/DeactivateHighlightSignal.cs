/*
 * Strange signal type with no payload; Dispatch invokes its listeners without arguments.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class DeactivateHighlightSignal : Signal
	{

	}
}
