using BravoNor.Application;
using BravoNor.PVP;

namespace BravoNor.GameOver
{
	/// <summary>
	/// After a PvP game the player asked for another: matchmaking starts again with the same
	/// choices.
	/// </summary>
	public class StartNewPvpGameCommand : HeroesCommand
	{
		[Inject]
		public ShowMatchMakingSignal ShowMatchMakingSignal { private get; set; }

		public override void Execute()
		{
			ShowMatchMakingSignal.Dispatch();
		}
	}
}
