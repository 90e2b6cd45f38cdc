using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Root view of the single card reward screen; the screen sets the card and the screen type
	/// when the prefab is made, before the mediator registers.
	/// </summary>
	public class SingleRewardGameOverView : View
	{
		public Canvas MainCanvas;
		public GameObject RewardAttachPoint;

		public Signal ContinueButtonClickedSignal = new Signal();

		public int RewardCardId { get; private set; }
		public SingleCardRewardScreenType ScreenType { get; private set; }

		public void SetReward(int cardId, SingleCardRewardScreenType screenType)
		{
			RewardCardId = cardId;
			ScreenType = screenType;
		}

		public void HandleContinueButtonClicked()
		{
			ContinueButtonClickedSignal.Dispatch();
		}
	}
}
