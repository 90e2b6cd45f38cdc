/*
 * Signal carrying the opponent hero level as an int for display.
 */
using strange.extensions.signal.impl;

namespace BravoNor.HeroLevels
{
	public class SetOpponentHeroLevelSignal : Signal<int> { }
}
