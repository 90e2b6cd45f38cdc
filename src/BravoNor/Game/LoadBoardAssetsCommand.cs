namespace BravoNor.Game
{
	/// <summary>
	/// Loads the bundle of the board the game is configured to play on.
	/// </summary>
	public class LoadBoardAssetsCommand : LoadAssetBundleCommand
	{
		[Inject]
		public BoardAssetBundlePathCreator PathCreator { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		protected override string GetAssetPath()
		{
			return PathCreator.GetFullAssetPath(GameConfig.BoardName);
		}
	}
}
