/*
 * Carries a flag where true hides and false shows.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class HideWithHeroSignal : Signal<bool>
	{
	}
}
