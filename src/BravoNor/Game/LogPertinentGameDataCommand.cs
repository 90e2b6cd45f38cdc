/*
 * In debug builds, logs the deck and hero of both the local player and the opponent to the GAME
 * channel. For each player id it finds the deck, reads the hero id from that player's entity, logs
 * both, and then logs the deck serialized as JSON.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Game
{
	public class LogPertinentGameDataCommand : TimedCommand
	{
		[Inject]
		public DefineReader Defines { private get; set; }
		
		[Inject]
		public DeckDataFinder DeckDataFinder { private get; set; }
		
		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public JsonClassDeserializationWrapper JsonWraps { private get; set; }
		
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }
		
		[Inject]
		public EntityModel EntityModel { private get; set; }

		protected override void OnExecute ()
		{
			// When the debug define is off, nothing is logged.
			if (Defines.IsDebug())
			{
				LogDecks();
			}
		}

		private void LogDecks()
		{
			int playerId = GameModel.LocalPlayerId;
			int opponentId = GameModel.OpponentPlayerId;

			LogByPlayerId(playerId);
			LogByPlayerId(opponentId);
		}

		private void LogByPlayerId(int playerId)
		{
			DeckData localDeck = DeckDataFinder.FindDeck (playerId);
			string localHeroId = PlayerUtils.GetHeroIdFromPlayer(EntityModel.GetEntityById(playerId));
			ChannelLogger.LogDebug("GAME", "Player id " + playerId + " playing as hero " + localHeroId);
			string localDeckSerialized = JsonWraps.Serialize(typeof(DeckData), localDeck);
			ChannelLogger.LogDebug("GAME", localDeckSerialized);
		}
	}
}
