/*
 * Parameterless signals that show and hide the max-memory overlay.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Cheats
{
	public class TheMemoryIsTooDamnHighSignal : Signal { }
	public class HideTheMemoryIsTooDamnHighOverlaySignal : Signal { }
}
