/*
 * Signal carrying the CardColor whose description screen is to be shown.
 */
using BravoNor.Common;
using BravoNor.Engine.Components;
using strange.extensions.signal.impl;

namespace BravoNor.HeroSelect
{
	public class ShowCardColorDescriptionSignal : Signal<CardColor>
	{
	}
}
