/*
 * Parameterless signal; StoreBinder maps its dispatch to the StoreOfferCacheInvalidator command.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Store
{
	public class ForceStoreCacheInvalidationSignal : Signal
	{

	}
}
