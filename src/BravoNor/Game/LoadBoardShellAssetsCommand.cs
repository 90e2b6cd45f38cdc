namespace BravoNor.Game
{
	/// <summary>
	/// Loads the bundle of the board shell shared by every board.
	/// </summary>
	public class LoadBoardShellAssetsCommand : LoadAssetBundleCommand
	{
		[Inject]
		public BoardAssetBundlePathCreator PathCreator { private get; set; }

		protected override string GetAssetPath()
		{
			return PathCreator.GetFullAssetPath("BoardShell");
		}
	}
}
