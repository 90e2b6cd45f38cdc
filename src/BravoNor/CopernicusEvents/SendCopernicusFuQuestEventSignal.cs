/*
 * A StrangeIoC signal that carries one CopernicusFuQuestEvent to each listener per dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
	public class SendCopernicusFuQuestEventSignal : Signal<CopernicusFuQuestEvent>
	{
	}
}
