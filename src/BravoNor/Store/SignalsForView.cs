/*
 * Strange signals that open the store, or switch its tab, on a given StoreTab.
 */
using BravoNor.Purchasing;
using strange.extensions.signal.impl;

namespace BravoNor.Store
{
	public class ShowStoreSignal : Signal<StoreTab> {}
	public class ShowStoreTabSignal : Signal<StoreTab> {}
}
