/*
 * Strange signal type; each dispatch delivers a single int to registered listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class EntityBecameValidEnemyTargetSignal : Signal<int>
	{

	}
}
