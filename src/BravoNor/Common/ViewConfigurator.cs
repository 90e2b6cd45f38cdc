/*
 * Reports whether a game is in progress, read from GameConfig, and a pack-opening flag that
 * callers set directly.
 */
using BravoNor.Game;

namespace BravoNor.Common
{
	public class ViewConfigurator
	{
		public bool PackOpening;

		[Inject]
		public GameConfig GameConfig { private get; set; }

		public bool IsInGame()
		{
			return GameConfig.IsGameInProgress;
		}

		public bool IsOpeningPacks()
		{
			return PackOpening;
		}
	}
}
