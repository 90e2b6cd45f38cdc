/*
 * Signal that carries the kind of social data a fetch should target.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class FetchSocialDataSignal : Signal<FetchSocialDataType>
	{
	}
}
