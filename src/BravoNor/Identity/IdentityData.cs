/*
 * One row of identity reconciliation data, with the last-played date and the card count already
 * held as strings.
 */
namespace BravoNor.Identity
{
	public class IdentityData
	{
		public int Index;

		public string PersonaID;

		public string LastPlayed;

		public string CardsCollected;

		public IdentityData(int index, string personaID, string lastPlayed, string cardsCollected)
		{
			Index = index;
			PersonaID = personaID;
			LastPlayed = lastPlayed;
			CardsCollected = cardsCollected;
		}
	}
}
