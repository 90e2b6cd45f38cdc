/*
 * Names the file in which AbstractIdentityBasedPersister keeps the CustomDeckListCollection.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Decks
{
	public class LocalCustomDeckListPersister : AbstractIdentityBasedPersister<CustomDeckListCollection>
	{
		protected override string GetFileName()
		{
			return "CustomDecks";
		}
	}
}
