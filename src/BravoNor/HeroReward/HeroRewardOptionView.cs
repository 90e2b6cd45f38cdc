/*
 * One of the two choosable reward slots: holds the point where the mediator parents its inspection
 * panel, hides the previs object on Awake, and relays the choose button as a signal.
 */
using BravoNor.CardInspection;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using BravoNor.Game;
using TMPro;
using BravoNor.Utilities;

namespace BravoNor.HeroReward
{
	public class HeroRewardOptionView : View
	{
		public GameObject RewardAttachPoint;
		public Signal RewardChooseButtonClickedSignal = new Signal();
		public GameObject PrevisGameObject;

		protected override void Awake()
		{
			PrevisGameObject.SetActive(false);
		}

		public void HandleChoiceSelected()
		{
			RewardChooseButtonClickedSignal.Dispatch();
		}
	}


}
