/*
 * Screen navigation around a top screen: overlay adds on top, the replace variants swap the top,
 * and the pop variants remove the top screen, a named screen, or everything down to a named
 * screen. Some pop variants also push or replace afterwards, and PopAllAndShow clears everything
 * before showing. Two strange Signals report transition and intro completion.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	/// <summary>
	/// The string-taking methods match screens by name, which the ScreenName constants supply.
	/// </summary>
	public interface ScreenLoader
	{
		ScreenRequest GetTopScreen();
		void DisableInteractionOnTopScreen();
		void OverlayScreenAsync(LoadableScreen loadableScreen);
		void OverlayScreenBlocking(LoadableScreen loadableScreen);
		void ReplaceScreenAsync(LoadableScreen loadableScreen);
		void ReplaceScreenAndMaintainAsync(LoadableScreen loadableScreen);
		void PopScreen();
		void PopScreenByName(string screenName);
		void PopToScreen(string screenName);
		void PopToScreenThenPushAndMaintainAsync(string nextScreenName, LoadableScreen loadableScreen);
		void PopToScreenThenReplaceAndMaintainAsync(string nextScreenName, LoadableScreen loadableScreen);
		void PopAllAndShow(LoadableScreen request);
		ScreenGrid GetScreenGrid();
		Signal OnTransitionCompleteSignal { get; }
		Signal OnTransitionIntroCompleteSignal { get; }
	}
}
