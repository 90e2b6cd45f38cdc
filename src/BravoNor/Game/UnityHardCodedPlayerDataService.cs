using BravoNor.Core.Services;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	/// <summary>
	/// On the device every deck a player selected was put in the deck data service when the
	/// selection was finalized, so a player's deck is read from there whichever player asks.
	/// </summary>
	public class UnityHardCodedPlayerDataService : PlayerDataService
	{
		[Inject]
		public ConfigurableDeckDataService DeckDataService { private get; set; }

		public DeckData GetDeckData(string playerId, string deckId)
		{
			return DeckDataService.GetDeck(deckId);
		}
	}
}
