/*
 * Keeps the player's custom deck lists in memory and loads them from the persister the first time
 * either method runs. Clearing empties the cached collection and writes it back, so later reads
 * return that same, now empty, object.
 */
namespace BravoNor.Decks
{
	using Engine.Data;
	using strange.extensions.injector.api;

	public class CustomDeckListProviderImpl : CustomDeckListProvider
	{
		CustomDeckListCollection HeroDeckLists = null;

		[Inject]
		public LocalCustomDeckListPersister LocalCustomDeckListPersister { private get; set; }

		public CustomDeckListCollection GetAllDeckLists()
		{
			if (HeroDeckLists == null)
			{
				HeroDeckLists = LocalCustomDeckListPersister.LoadOrCreate();
			}

			return HeroDeckLists;
		}

		public void ClearAllDecksAndPersist()
		{
			if (HeroDeckLists == null)
			{
				HeroDeckLists = LocalCustomDeckListPersister.LoadOrCreate();
			}

			HeroDeckLists.CustomDecks.Clear();
			LocalCustomDeckListPersister.Write(HeroDeckLists);
		}
	}
}
