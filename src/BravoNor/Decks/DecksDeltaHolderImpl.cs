/*
 * Holds pending deck changes as a collection that is loaded from its persister on first use.
 * Setting or clearing replaces the cached collection and writes it at once. NeedsSync reports
 * whether any entry is pending.
 */
namespace BravoNor.Decks
{
	using Engine;
	using Engine.Data;
	using strange.extensions.injector.api;

	public class DecksDeltaHolderImpl : DecksDeltaHolder {

		private PlayerDeckCollection LocalDeckDeltas;

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public PlayerDeckCollectionDeltaPersister DeckDeltaPersister { private get; set; }
		
		public PlayerDeckCollection GetLocalPlayerDeckDeltas()
		{
			ChannelLogger.LogDebug(@"PERSISTENCE", "[DecksDeltaHolderImpl] GetLocalPlayerDeckDeltas");
			
			if (LocalDeckDeltas == null)
			{
				LocalDeckDeltas = DeckDeltaPersister.LoadOrCreate(); 
			}
			return LocalDeckDeltas;
		}

		public void SetLocalDeckDeltas(PlayerDeckCollection deckDeltaCollection)
		{
			ChannelLogger.LogDebug(@"PERSISTENCE", "[DecksDeltaHolderImpl] SetLocalDeckDeltas");
			LocalDeckDeltas = deckDeltaCollection;
			DeckDeltaPersister.Write(LocalDeckDeltas);
		}

		public void ClearLocalDeckDeltas()
		{
			ChannelLogger.LogDebug(@"PERSISTENCE", "[DecksDeltaHolderImpl] ClearLocalDeckDeltas");
			SetLocalDeckDeltas(new PlayerDeckCollection());
		}

		public bool NeedsSync()
		{
			// Loads the stored deltas if nothing is cached yet, so it works before any setter has
			// run.
			return GetLocalPlayerDeckDeltas().Decks.Count > 0;
		}
	}
}
