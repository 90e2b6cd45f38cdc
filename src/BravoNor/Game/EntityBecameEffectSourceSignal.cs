/*
 * Strange signal type that hands one int value to its listeners on dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class EntityBecameEffectSourceSignal : Signal<int>
	{

	}
}
