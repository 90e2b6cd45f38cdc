using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	/// <summary>
	/// The board reads the game through the live rules' facade.
	/// </summary>
	public class UnityGameFacadeDecider : GameFacadeDecider
	{
		[Inject]
		public GameFacade GameFacade { private get; set; }

		public GameFacade GetGameFacade()
		{
			return GameFacade;
		}
	}
}
