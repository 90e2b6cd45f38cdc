namespace BravoNor.Game
{
	/// <summary>
	/// Board scenes live under the scenes folder; their asset paths carry no extension, as the
	/// asset paths manifest keys them.
	/// </summary>
	public class BoardAssetBundlePathCreator
	{
		public const string BOARD_SCENES_PATH = "Assets/Scenes/";

		public virtual string GetFullAssetPath(string boardName)
		{
			return BOARD_SCENES_PATH + boardName;
		}
	}
}
