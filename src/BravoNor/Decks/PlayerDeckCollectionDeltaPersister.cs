/*
 * Names the file in which AbstractIdentityBasedPersister keeps the pending deck change collection.
 */
namespace BravoNor.Decks
{
	using Engine.Data;
	using Identity;

	public class PlayerDeckCollectionDeltaPersister : AbstractIdentityBasedPersister<PlayerDeckCollection>
	{
		protected override string GetFileName()
		{
			return @"PlayerDecksDelta";
		}
	}
}
