using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	/// <summary>
	/// Shows the effect the game waits on to the behavior of the player it waits on: the behavior
	/// bound under that player's faction. An effect for no player in particular, as the mulligan
	/// phase is, goes to both players' behaviors; nothing goes out once the game is over.
	/// </summary>
	public class UpdatePlayerBehaviorCommand : HeroesCommand
	{
		[Inject]
		public GameFacadeDecider GameFacadeDecider { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		public override void Execute()
		{
			GameFacade facade = GameFacadeDecider.GetGameFacade();
			Effect blockingEffect = facade.GetCurrentBlockingEffect();
			if (!(blockingEffect is BlockingEffect))
			{
				return;
			}

			if (blockingEffect.PlayerId == Entity.INVALID_ID)
			{
				Respond(GameModel.LocalPlayerId, blockingEffect);
				Respond(GameModel.OpponentPlayerId, blockingEffect);
			}
			else
			{
				Respond(blockingEffect.PlayerId, blockingEffect);
			}
		}

		private void Respond(int playerId, Effect blockingEffect)
		{
			FactionType faction = GameModel.GetFactionForPlayer(playerId);
			PlayerBehaviorKeys key = faction == FactionType.Plants ? PlayerBehaviorKeys.Plants : PlayerBehaviorKeys.Zombies;
			injectionBinder.GetInstance<PlayerBehavior>(key).RespondToBlockingEffect(blockingEffect);
		}
	}
}
