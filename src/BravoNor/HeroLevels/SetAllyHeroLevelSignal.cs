/*
 * Signal carrying the ally hero level as an int for display.
 */
using strange.extensions.signal.impl;

namespace BravoNor.HeroLevels
{
	public class SetAllyHeroLevelSignal : Signal<int> { }
}
