/*
 * Signal type from Strange with a single int parameter passed on each dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class EntityBecamePlayableSignal : Signal<int>
	{
	}
}
