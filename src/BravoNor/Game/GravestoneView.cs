/*
 * Gravestone view that shows for a card state, hides, and exposes a start-reveal Signal.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public interface GravestoneView : ViewObject
	{
		void Show(CardViewState state);

		void Hide();

		void SetIsSpyable(bool isSpyable);

		bool IsVisible();

		Signal GetStartRevealSignal();
	}
}
