/*
 * Signal that carries the booster pack just opened to its listeners.
 */
using BravoNor.Engine.Data;
using strange.extensions.signal.impl;

namespace BravoNor.PackOpening
{
	public class PackOpenedSignal : Signal<UnopenedBoosterPack>
	{

	}
}
