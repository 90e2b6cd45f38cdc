/*
 * Caches the player's deck collection, loading it through PlayerDeckCollectionPersister on the
 * first read. Setting or clearing only replaces the in-memory collection and writes nothing;
 * PlayerDeckProviderImpl.PersistChanges writes the file.
 */
namespace BravoNor.Decks
{
	using strange.extensions.injector.api;

	using Engine;
	using Engine.Data;

	public class DecksHolderImpl : DecksHolder {

		private PlayerDeckCollection LocalPlayerDecks;

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public PlayerDeckCollectionPersister PlayerDeckCollectionPersister { private get; set; }

		public virtual PlayerDeckCollection GetLocalPlayerDecks()
		{
			ChannelLogger.LogDebug(@"PERSISTENCE", "[DecksHolderImpl] GetLocalPlayerDecks");

			if (LocalPlayerDecks == null)
			{
				LocalPlayerDecks = PlayerDeckCollectionPersister.LoadOrCreate();
			}
			return LocalPlayerDecks;
		}

		public virtual void SetLocalDecks(PlayerDeckCollection deckCollection)
		{
			ChannelLogger.LogDebug(@"PERSISTENCE", "[DecksHolderImpl] SetLocalDecks");

			LocalPlayerDecks = deckCollection;
		}

		public virtual void ClearLocalDecks()
		{
			ChannelLogger.LogDebug(@"PERSISTENCE", "[DecksHolderImpl] ClearLocalDecks");

			// Assigns an empty collection rather than null, so the next read does not reload the
			// stored decks.
			LocalPlayerDecks = new PlayerDeckCollection();
		}
	}
}
