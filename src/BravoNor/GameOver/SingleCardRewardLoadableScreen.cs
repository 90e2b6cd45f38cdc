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

		protected override void PrefabInstantiated(string prefabPath, UnityEngine.GameObject instantiatedObject)
		{
			var view = instantiatedObject.GetComponent<SingleRewardGameOverView>();
			if (view != null)
			{
				view.SetReward(CardId, ScreenType);
			}
		}
	}
}
