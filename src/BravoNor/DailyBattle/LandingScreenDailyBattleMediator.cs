/*
 * Drives the daily battle entry on the landing screen. On registration it subscribes to the view's
 * button and to the day-changed signal, then sets the view from the current cycle and battle. With
 * no current cycle the entry shows its offline state with the button disabled; otherwise it shows
 * the battle's translated title, its icon and today's reward. Clicking dispatches the signal that
 * opens the daily battle screen.
 */
using strange.extensions.mediation.impl;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.DailyBattle
{
	public class LandingScreenDailyBattleMediator : Mediator 
	{
		#region injections
		
		[Inject]
		public LandingScreenDailyBattleView View { private get; set; }

		[Inject]
		public ShowDailyBattleScreenSignal ShowDailyBattleScreenSignal { private get; set; }

		[Inject]
		public DailyBattleUtility DailyBattleUtility { private get; set; }

		[Inject]
		public DailyBattleProgressUtility DailyBattleProgressUtility { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public DailyBattleDayChangedSignal DailyBattleDayChangedSignal { private get; set; }
		
		[Inject]
		public DailyBattleRewardsComponentDataFactory RewardsComponentDataFactory { private get; set; }

		#endregion

		public override void OnRegister() 
		{
			base.OnRegister();

			View.ButtonClickedSignal.AddListener(ShowDailyBattleScreen);
			DailyBattleDayChangedSignal.AddListener(HandleBattleDayChanged);

			// Runs once right after subscribing, so the view is correct before the first day
			// change arrives.
			UpdateViewToMatchCurrentState();
		}

		public override void OnRemove() 
		{
			base.OnRemove();
			// Removes the same two listeners added in OnRegister, so a removed mediator no longer
			// reacts to clicks or day changes.
			View.ButtonClickedSignal.RemoveListener(ShowDailyBattleScreen);
			DailyBattleDayChangedSignal.RemoveListener(HandleBattleDayChanged);
		}
		
		private void UpdateViewToMatchCurrentState()
		{
			int currentBattleIndex;
			var currentCycle = DailyBattleUtility.FindCurrentCycleAndBattleIndex(out currentBattleIndex);
			if (currentCycle == null)
			{
				UpdateViewForInvalidCycle();
				return;
			}

			UpdateViewForValidBattle(currentCycle, currentBattleIndex);
		}

		private void UpdateViewForInvalidCycle()
		{
			View.SetContentRootActive();
			View.SetDailyBattleButtonInteractableState(false);
			View.SetBattleIconVisible(false);
			View.SetBattleNameVisible(false);
			View.SetOfflineModeVisible(true);
			View.SetActiveStateOnDailyBattleRewardsComponents(false);
		}

		private void UpdateViewForValidBattle(DailyBattleCycleConfig currentCycle, int battleIndex)
		{
			View.SetContentRootActive();
			View.SetDailyBattleButtonInteractableState(true);
			View.SetOfflineModeVisible(false);
			View.SetActiveStateOnDailyBattleRewardsComponents(true);
			View.SetBattleIconVisible(true);
			View.SetBattleNameVisible(true);

			// display text and icon for current battle
			var currentBattle = currentCycle.Battles[battleIndex];
			// battleIndex comes from the same lookup that returned the cycle, so it is within the
			// range of the cycle's battles.
			string battleName = LocalizationMapper.TranslateString(currentBattle.TitleLocKey);
			View.SetBattleName(battleName);
			View.SetIcon(currentBattle.IconType);

			// grab the reward specific things to display and set it on the component
			bool isBattleComplete = DailyBattleProgressUtility.IsBattleComplete(currentCycle.Id.ToString(), battleIndex);
			// Completion decides how the reward is shown; a null Rewards value skips the reward
			// setup.
			SetupRewardIcon(currentBattle.Rewards, isBattleComplete);
		}

		private void HandleBattleDayChanged()
		{
			UpdateViewToMatchCurrentState();
		}

		private void ShowDailyBattleScreen()
		{
			ShowDailyBattleScreenSignal.Dispatch();
		}

		private void SetupRewardIcon(DailyBattleRewards rewardConfig, bool isComplete)
		{
			// Use the existing Rewards UI Component
			if (View.Reward == null || rewardConfig == null) return;

			// Create the Gui Args
			GuiArguments rewardArgs = RewardsComponentDataFactory.CreateDailyRewardsComponentGuiArgs(
				rewardConfig, View.Reward.WidgetData, isComplete);
			// A new adapter is made on each call and applies the built arguments to the view's
			// reward component.
			var adapter = new RewardComponentAdapter();
			adapter.Apply(View.Reward, rewardArgs);
		}
	}
}
