/*
 * Connects QuestButtonView to quest state. On register it subscribes to the view's tap signal, to
 * quest availability updates and to the quest screen visibility signal, then refreshes the count
 * and new-quest state once. OnRemove drops the same three listeners. A tap dispatches
 * ShowQuestScreenSignal and blocks further taps until the quest screen reports that it is visible.
 */
using strange.extensions.mediation.impl;
using BravoNor.Common;
using BravoNor.Quests;
namespace BravoNor.Quests
{
	public class QuestButtonViewMediator : Mediator
	{
		[Inject]
		public QuestButtonView View { private get; set; }
		
		[Inject]
		public ShowQuestScreenSignal ShowQuestScreenSignal { private get; set; }
		
		[Inject]
		public ClientQuestHolder ClientQuestHolder { private get; set; }
		
		[Inject]
		public QuestAvailabilityUpdatedSignal QuestAvailabilityUpdatedSignal { private get; set; }
		
		[Inject]
		public QuestProgressUtils QuestProgressUtils { private get; set; }
		
		[Inject]
		public QuestScreenIsVisibleSignal QuestScreenIsVisibleSignal { private get; set; }
		
		/// <summary>
		/// Starts true. A tap clears it, and only QuestScreenIsVisibleSignal sets it again, so
		/// repeated taps before the screen shows dispatch just once.
		/// </summary>
		private bool AllowClick = true;
		
		public QuestButtonViewMediator()
		{
		}
		
		public override void OnRegister()
		{
			View.OnButtonTappedSignal.AddListener(HandleButtonTapped);
			QuestAvailabilityUpdatedSignal.AddListener(HandleQuestAvailabilityUpdated);
			QuestScreenIsVisibleSignal.AddListener(HandleQuestScreenVisible);
			// Initial refresh, because the button may appear after the last availability update.
			HandleQuestAvailabilityUpdated();
		}
		
		public override void OnRemove()
		{
			View.OnButtonTappedSignal.RemoveListener(HandleButtonTapped);
			QuestAvailabilityUpdatedSignal.RemoveListener(HandleQuestAvailabilityUpdated);
			QuestScreenIsVisibleSignal.RemoveListener(HandleQuestScreenVisible);
		}
		
		private void HandleQuestAvailabilityUpdated()
		{
			int count = 0;
			if (View.IncludeHeroQuestsInCount)
			{
				count += ClientQuestHolder.GetActiveHeroQuests().Count;
			}
			if (View.IncludeNonHeroQuestsInCount)
			{
				count += ClientQuestHolder.GetActiveNonHeroQuests().Count;
			}
			View.SetCount(count);
			bool hasNew = QuestProgressUtils.HasNewQuests();
			View.SetQuestHudState(hasNew);
		}
		
		private void HandleButtonTapped()
		{
			if (!AllowClick)
			{
				return;
			}
			AllowClick = false;
			ShowQuestScreenSignal.Dispatch();
		}
		
		private void HandleQuestScreenVisible()
		{
			AllowClick = true;
		}
	}
}
