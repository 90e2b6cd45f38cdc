/*
 * A StrangeIoC signal that carries one CopernicusAssetBundleDownloadEvent to each listener per
 * dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
	public class SendCopernicusAssetBundleDownloadEventSignal : Signal<CopernicusAssetBundleDownloadEvent>
	{
		
	}
}
