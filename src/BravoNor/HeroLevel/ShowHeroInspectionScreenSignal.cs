/*
 * Signal carrying a hero id string for showing the inspection screen.
 */
using strange.extensions.signal.impl;

namespace BravoNor.HeroLevel
{
	public class ShowHeroInspectionScreenSignal : Signal<string> {}
}
