/*
 * Per-persona data returned by the persona lookup request.
 */
namespace BravoNor.Identity
{
	public class IdentityPlayerData
	{
		public string PersonaId;

		public long NumCardsOwned;

		public long LastPlayedDate;
	}
}
