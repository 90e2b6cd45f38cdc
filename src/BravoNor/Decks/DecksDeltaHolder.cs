/*
 * Holds local deck deltas apart from the decks themselves and gets, sets and clears them;
 * NeedsSync returns a flag.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
	public interface DecksDeltaHolder
	{
		PlayerDeckCollection GetLocalPlayerDeckDeltas();
		void SetLocalDeckDeltas(PlayerDeckCollection deckDeltaCollection);
		void ClearLocalDeckDeltas();
		bool NeedsSync();
	}
}
