/*
 * A StrangeIoC signal that passes a DeckData array and a string to each listener.
 */
using BravoNor.Core.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
	public class RecordDecksForMetricsSignal : Signal<DeckData[], string>
	{
	}
}
