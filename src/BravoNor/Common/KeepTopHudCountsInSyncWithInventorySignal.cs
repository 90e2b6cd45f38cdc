/*
 * Carries a bool that GemCounterViewMediator stores to decide whether inventory changes refresh
 * its count.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class KeepTopHudCountsInSyncWithInventorySignal : Signal<bool>
	{

	}
}
