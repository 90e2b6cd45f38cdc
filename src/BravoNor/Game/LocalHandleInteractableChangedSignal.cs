/*
 * Signal carrying the new interactable state of the local hand.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class LocalHandleInteractableChangedSignal : Signal<bool>
	{

	}
}
