/*
 * Parameterless signal; dispatching it carries no data to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowDeviceNotSupportedMessageSignal : Signal
	{
	}
}
