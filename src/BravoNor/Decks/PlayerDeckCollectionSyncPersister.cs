/*
 * Names a third PlayerDeckCollection file, separate from both the main deck file and the delta
 * file.
 */
namespace BravoNor.Decks
{
	using Engine.Data;
	using Identity;

	public class PlayerDeckCollectionSyncPersister : AbstractIdentityBasedPersister<PlayerDeckCollection>
	{
		protected override string GetFileName()
		{
			return @"PlayerDecksSyncInProgress";
		}
	}
}
