/*
 * A signal with an int and a long argument, bound as a cross-context singleton.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
	public class AllAssetBundleDownloadsFinishedSignal : Signal<int, long> { }
}
