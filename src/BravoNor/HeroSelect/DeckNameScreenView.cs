/*
 * Deck naming screen view that exposes its name input field and relays the dismiss action as a
 * signal.
 */
using TMPro;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace BravoNor.HeroSelect
{
	public class DeckNameScreenView : View
	{
		public InputField NameInput;
		public Signal OnDismissSignal = new Signal();

		public void OnDismiss()
		{
			OnDismissSignal.Dispatch();
		}
	}
}
