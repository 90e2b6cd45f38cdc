/*
 * Strange signal whose listeners receive one int argument whenever it is dispatched.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class EntityBecameUnplayableSignal : Signal<int>
	{
	}
}
