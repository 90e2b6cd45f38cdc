namespace BravoNor.Game
{
	/// <summary>
	/// Loads the bundle of the local player's faction shell.
	/// </summary>
	public class LoadBoardFactionShellAssetsCommand : LoadAssetBundleCommand
	{
		[Inject]
		public BoardAssetBundlePathCreator PathCreator { private get; set; }

		[Inject]
		public BoardFactionShellNameDecider NameDecider { private get; set; }

		protected override string GetAssetPath()
		{
			return PathCreator.GetFullAssetPath(NameDecider.GetBoardFactionShellName());
		}
	}
}
