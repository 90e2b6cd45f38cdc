/*
 * Card screen controller contract: it takes a config and its view plus the owning view, performs
 * extra resource loads and fires the given strange Signal when done. It then receives visibility,
 * focus and removal callbacks.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using UnityEngine;
using BravoNor.Game;
using ValidationAndParsing;
using BravoNor.GameOver;
using strange.extensions.signal.impl;

namespace BravoNor.DeckEditor
{
	public interface CardScreenController
	{
		void SetConfig(CardScreenConfig config);
		void SetDeckEditorView(CardScreenView view, DeckEditorInstantiatingView owningView);
		void PerformAdditionalResourceLoadsAndSignalWhenDone(Signal onDeckEditorLoadedSignal);
		void OnFullyLoadedAndVisible();
		void OnScreenFocus(bool gainedFocus);
		void OnRemove();
	}
}
