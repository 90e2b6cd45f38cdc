/*
 * Copies a DailyBattleScreenViewData into a DailyBattleScreenView, one setter at a time. Per-item
 * marker data and reward data go through nested adapters after the view has created or resized the
 * matching child objects. A full Apply sets everything. ApplyReplayTimerData refreshes only the
 * play button, the retry timer and the watch-ad button.
 */
using BravoNor.DailyBattle;
using BravoNor.UI;

namespace BravoNor.DailyBattle
{
    public class DailyBattleScreenViewDataAdapter : ViewDataAdapter<DailyBattleScreenView, DailyBattleScreenViewData>
    {
        private readonly DailyBattleDayMarkerAdapter DailyBattleDayMarkerAdapter = new DailyBattleDayMarkerAdapter();
        private readonly RewardComponentAdapter RewardComponentAdapter = new RewardComponentAdapter();

        /// <summary>
        /// Order matters. SetPlayButtonStatus runs before SetAntiClockCheatActive, so it is still
        /// gated by the flag from the previous Apply. If cheating is detected, the final call then
        /// disables the button.
        /// </summary>
        public void Apply(DailyBattleScreenView view, ref DailyBattleScreenViewData data)
        {
            view.SetTitle(data.TitleLocKey);
            view.SetRules(data.RulesLocKey);
            view.SetBattleIcon(data.BattleIconType);
            view.SetWinsCounterText(data.WinCount, data.BattleCount);
            view.SetHeroIcon(data.HeroId);
            view.SetDayComplete(data.DayIsComplete);
            ApplyShowcaseData(view, data);
            ApplyDayMarkerData(view, ref data);

            view.SetBattleEndTime(data.BattleEndTime);
            view.SetCycleEndTime(data.CycleEndTime);
            view.SetRetryAfterLossEndTime(data.RetryAfterLossEndTime);
            view.SetPlayButtonStatus(data.PlayButtonInteractable);
            view.SetRefreshRewardsVisible(data.RefreshRewardsVisible);
            view.SetRefreshRewardsInteractive(data.RefreshRewardsInteractive);
            view.SetRetryTimerVisibility(data.RetryTimerVisible);
            view.SetWatchAdButtonVisibility(data.WatchAdButtonVisible);
            ApplyDailyRewardData(view, ref data);
            ApplyCumulativeRewardData(view, ref data);
            view.SetAntiClockCheatActive(data.AntiClockCheatActive);
        }

        /// <summary>
        /// A partial refresh for the retry state; all other view parts keep what the last Apply
        /// set.
        /// </summary>
        public void ApplyReplayTimerData(DailyBattleScreenView view, ref DailyBattleScreenViewData data)
        {
            view.SetPlayButtonStatus(data.PlayButtonInteractable);
            view.SetRetryTimerVisibility(data.RetryTimerVisible);
            view.SetWatchAdButtonVisibility(data.WatchAdButtonVisible);
        }

        /// <summary>
        /// Each showcase is set when its configuration is present and cleared when absent. If both
        /// are present, both are built, and the deck's objects are the ones shown.
        /// </summary>
        private static void ApplyShowcaseData(DailyBattleScreenView view, DailyBattleScreenViewData data)
        {
            if (data.ShowcaseCardConfiguration != null)
            {
                view.SetShowcaseCardConfiguration(data.ShowcaseCardConfiguration.Value);
            }
            else
            {
                view.ClearShowcaseCard();
            }
            if (data.ShowcaseDeckConfiguration != null)
            {
                view.SetShowcaseDeckConfiguration(data.ShowcaseDeckConfiguration.Value);
            }
            else
            {
                view.ClearShowcaseDeck();
            }

            view.SetShowcaseToDeckMode(data.ShowcaseDeckConfiguration != null);
        }

        /// <summary>
        /// Null marker data returns early and leaves the existing markers untouched. Otherwise the
        /// count is set first so that every index fetched below exists.
        /// </summary>
        private void ApplyDayMarkerData(DailyBattleScreenView view, ref DailyBattleScreenViewData data)
        {
            if (data.DayMarkerData == null)
            {
                return;
            }
            view.SetDayMarkerCount(data.DayMarkerData.Count);
            for (var i = 0; i < data.DayMarkerData.Count; ++i)
            {
                var markerData = data.DayMarkerData[i];
                var markerView = view.GetDayMarkerViewForBattleIndex(i);
                DailyBattleDayMarkerAdapter.Apply(markerView, ref markerData);
            }
        }

        /// <summary>
        /// The daily component may be null when the factory fails; it is passed on to the reward
        /// adapter as it is.
        /// </summary>
        private void ApplyDailyRewardData(DailyBattleScreenView view, ref DailyBattleScreenViewData data)
        {
            var rewardsComponent = view.GetRewardsComponentForCurrentDay();

            RewardComponentAdapter.Apply(rewardsComponent, data.TodaysRewards);
        }

        /// <summary>
        /// CumulativeRewards must be non-null. The view is resized first so that every index read
        /// below exists.
        /// </summary>
        private void ApplyCumulativeRewardData(DailyBattleScreenView view, ref DailyBattleScreenViewData data)
        {
            view.SetCumulativeRewardsComponentCount(data.CumulativeRewards.Count);

            for (var i = 0; i < data.CumulativeRewards.Count; ++i)
            {
                var cumulativeReward = data.CumulativeRewards[i];
                var rewardsComponent = view.GetCumulativeRewardsComponent(i);

                RewardComponentAdapter.Apply(rewardsComponent, cumulativeReward);
            }
        }
    }
}
