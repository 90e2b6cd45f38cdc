using BravoNor.Common;

namespace BravoNor.GameOver
{
	/// <summary>
	/// The screen that shows one rewarded card; it carries the card and whether it came with a
	/// win or a loss.
	/// </summary>
	public class SingleCardRewardLoadableScreen : PrefabListLoadableScreen
	{
		public int CardId { get; set; }
		public SingleCardRewardScreenType ScreenType { get; set; }
	}
}
