/*
 * Defines a separate parameterless signal type so it can be injected by type on its own.
 */
using strange.extensions.signal.impl;

namespace BravoNor.ContentDelivery
{
	public class ManifestDownloadCompleteSignal : Signal
	{
	}
}
