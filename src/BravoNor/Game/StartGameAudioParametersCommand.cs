using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	/// <summary>
	/// Once the game has started, starts the music of the local player's faction and gives the
	/// sound engine both heroes' starting health.
	/// </summary>
	public class StartGameAudioParametersCommand : HeroesCommand
	{
		[Inject]
		public SoundManagerInterface SoundManager { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public GameFacadeDecider GameFacadeDecider { private get; set; }

		public override void Execute()
		{
			SoundManager.MusicEvent(GameModel.GetLocalPlayerFaction());
			SoundManager.SetHeroHealth(true, GetHealth(GameModel.LocalPlayerId));
			SoundManager.SetHeroHealth(false, GetHealth(GameModel.OpponentPlayerId));
		}

		private int GetHealth(int playerId)
		{
			Health health = GameFacadeDecider.GetGameFacade().GetEntityById(playerId).GetComponent<Health>();
			return health == null ? 0 : health.CalculateHealth();
		}
	}
}
