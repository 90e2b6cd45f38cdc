/*
 * Names the file in which AbstractIdentityBasedPersister keeps the full deck collection.
 */
namespace BravoNor.Decks
{
	using Engine.Data;
	using Identity;

	public class PlayerDeckCollectionPersister : AbstractIdentityBasedPersister<PlayerDeckCollection>
	{
		protected override string GetFileName()
		{
			return @"PlayerDecks";
		}
	}
}
