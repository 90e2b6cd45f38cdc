/*
 * Holds the scene references for the event-point reward step and creates its controller.
 * UpdateRewardAmountText only re-dispatches a signal, and the controller's listener refreshes the
 * amount. Hide also deactivates the scheduled-event screen that the controller activates in Show.
 */
using BravoNor.Common;
using BravoNor.ScheduledEvents;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.GameOver
{
	public class GameOverEventPointRewardsPresentationView : GameOverRewardsBasePresentationView
	{
		public string ShowBonusesAnimation;
		
		public ScheduledEventRewardScreenView ScheduledEventRewardScreenView;

		public float EndDelay = 0.6f;
		
		public GameObject BonusesRootObject;
		public TextMeshProUGUI MultiplierTextField;
		public Image FirstClassBonusImage;
		public Image SecondClassBonusImage;
		public ColorSpriteParameter ClassIcons;

		/// <summary>
		/// The signal is created when the field is initialised, so the controller can add listeners
		/// before any dispatch.
		/// </summary>
		public Signal OnUpdateRewardAmountSignal = new Signal();

		public override GameOverRewardPresentationController CreateController()
		{
			return new GameOverEventPointRewardsPresentationController();
		}
		
		public void UpdateRewardAmountText()
		{
			OnUpdateRewardAmountSignal.Dispatch();
		}

		public override void Hide()
		{
			base.Hide();

			ScheduledEventRewardScreenView.gameObject.SetActive(false);
		}
	}
}
