/*
 * Handles a matchmaking reply that means no match is ready yet. It resets the deck-validation
 * failure counter, reports the server's estimated wait, and then asks the matchmaking client to
 * poll again.
 */
using System.Collections.Generic;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
	public class WaitingForMatchResponseExecutable : JsonExecutable
	{
		public const string WAIT_TIME_KEY = "eta";

		[Inject]
		public MatchmakingStateUpdateHandler StateUpdateHandler { private get; set; }

		[Inject]
		public IMatchmakingClient Poller { private get; set; }

		[Inject]
		public DeckValidationFailCounter BeanCounter { private get; set; }

		public Dictionary<string, object> Data { get; set; }

		public void Execute()
		{
			BeanCounter.Reset();
			var provider = new JsonValueProvider(Data);
			// For Data containing "eta": 30, the handler receives the string "30".
			var wait = provider.GetValue<int>(WAIT_TIME_KEY);
			StateUpdateHandler.HandleWaitingForMatch(wait.ToString());
			Poller.PollForMatch();
		}
	}
}
