/*
 * Holds everything a daily battle screen needs to draw itself: localization keys, win and battle
 * counts, an optional showcase card or deck, day markers, countdown end times, visibility and
 * interactivity flags, and reward arguments. It is a plain struct with no logic.
 */
using System;
using System.Collections.Generic;
using BravoNor.DailyBattle;
using BravoNor.UI;

namespace BravoNor.DailyBattle
{
    public struct DailyBattleScreenViewData
    {
        public string TitleLocKey;
        public string RulesLocKey;
        public string BattleIconType;
        public int WinCount;
        public int BattleCount;
        public string HeroId;
        public bool DayIsComplete;
        /// <summary>
        /// Both showcase fields are nullable, so either can be left without a value.
        /// </summary>
        public CollectionCardFrameViewConfiguration? ShowcaseCardConfiguration;
        public FancyDeckWidgetData? ShowcaseDeckConfiguration;
        /// <summary>
        /// Both lists are reference types, so in a default-constructed struct they are null rather
        /// than empty.
        /// </summary>
        public List<DailyBattleDayMarkerData> DayMarkerData;
        public DateTime CycleEndTime;
        public DateTime BattleEndTime;
        public DateTime RetryAfterLossEndTime;
        public bool PlayButtonInteractable;
        public bool RetryTimerVisible;
        public bool WatchAdButtonVisible;
        public bool RefreshRewardsVisible;
        public bool RefreshRewardsInteractive;
        public GuiArguments TodaysRewards;
        public List<GuiArguments> CumulativeRewards;
        public bool AntiClockCheatActive;
    }
}
