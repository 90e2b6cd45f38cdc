/*
 * Parameterless signal, unlike PlayAutomatedGameSignal, which carries a start request.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Cheats
{
	public class StartAutomatedGameSignal : Signal { }
}
