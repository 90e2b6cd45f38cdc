/*
 * Deck saver for the tutorial that only reports the deck name it was given. Setting an id, saving
 * and deleting all do nothing here.
 */
using System.Collections.Generic;

namespace BravoNor.DeckEditor.Ftue
{
	public class FtueDeckEditorDeckSaver : DeckEditorDeckSaver
	{
		public string DeckName;
		
		public void SetDeckId(string deckId)
		{
		}
		
		public string GetDeckName()
		{
			return DeckName;
		}

		public void SaveOverDeck(string name, IEnumerable<int> cards)
		{
		}
		
		public void DeleteDeck()
		{
		}
	}
}
