/*
 * Signal carrying a card screen config and a flag.
 */
using strange.extensions.signal.impl;
using BravoNor.Decks;

namespace BravoNor.DeckEditor
{
	public class ShowDeckEditorSignal : Signal<CardScreenConfig, bool> {}
}
