/*
 * Reads all custom deck lists, or clears and persists them.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
	public interface CustomDeckListProvider
	{
		CustomDeckListCollection GetAllDeckLists();
		void ClearAllDecksAndPersist();
	}
}
