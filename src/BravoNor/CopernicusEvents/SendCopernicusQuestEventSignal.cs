/*
 * A StrangeIoC signal that carries one CopernicusQuestEvent to each listener per dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
	public class SendCopernicusQuestEventSignal : Signal<CopernicusQuestEvent>
	{
	}
}
