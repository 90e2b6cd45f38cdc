/*
 * Builds the GuiArguments that the daily-battle reward widgets are drawn from, one set for a
 * single day's reward and one for a cumulative reward. Both paths share FillRewardIconArgs, which
 * asks GetImageFromRewardData for a currency or pack sprite with its count and falls back to a
 * card frame configuration when no sprite is found. Pack sprites are loaded by turning the pack's
 * art asset name into a resource path. Titles come from the widget data's localization key.
 */
using JetBrains.Annotations;
using BravoNor.Application;
using BravoNor.UI;
using BravoNor.UI.RewardFactory;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.DailyBattle
{
    public class DailyBattleRewardsComponentDataFactory
    {
        private const string PACK_2D_PATH_FORMAT = "Store/PackArt2D/{0}";

        [Inject]
        public ResourceLoader Loader { private get; set; }
        
        [Inject] 
        public PackDataModel PackDataModel { private get; set; }

        [Inject] 
        public LocalizationMapper LocalizationService { private get; set; }

        [Inject]
        public IRewardCardViewFactory RewardCardViewFactory { private get; set; }

        /// <summary>
        /// For an incomplete day the arguments hold the reward icon args plus the translated title,
        /// with no day counts.
        /// </summary>
        public GuiArguments CreateDailyRewardsComponentGuiArgs(DailyBattleRewards reward, RewardsWidgetData widgetData, bool isDayComplete)
        {
            GuiArguments viewArgs = new GuiArguments();
            // A completed day shows only the completed icon, with no title or count.
            if (isDayComplete)
            {
                viewArgs.Add("RewardIcon", widgetData.CompletedIcon);
                return viewArgs;
            }
            FillRewardIconArgs(widgetData, reward, viewArgs);
            
            string title = LocalizationService.TranslateString(widgetData.TitleLocKey);
            viewArgs.Add("Title", title);
            return viewArgs;
        }

        /// <summary>
        /// Unlike the daily variant there is no completion short-circuit, so the reward icon is
        /// always filled; the three day numbers are passed through unchanged.
        /// </summary>
        public GuiArguments CreateCumulativeRewardsComponentGuiArgs(DailyBattleRewards reward, RewardsWidgetData widgetData, int numDays, int dayIndex, int completedDays)
        {
            GuiArguments viewArgs = new GuiArguments();
            FillRewardIconArgs(widgetData, reward, viewArgs);
            
            string title = LocalizationService.TranslateString(widgetData.TitleLocKey);
            viewArgs.Add("Title", title)
                .Add("DayCount", numDays)
                .Add("StartDayIndex", dayIndex)
                .Add("CompletedDayCount", completedDays);
            return viewArgs;
        }

        /// <summary>
        /// When there is neither a sprite nor a card (cardId is -1), no RewardIcon or RewardCount
        /// key is added. Example: sparks, tickets and gems all 0, no packs and cardId 7 gives
        /// CardRewardConfig with a count of 1.
        /// </summary>
        private void FillRewardIconArgs(RewardsWidgetData widgetData, DailyBattleRewards reward, GuiArguments viewArgs)
        {
            int rewardCount;
            var rewardImage = GetImageFromRewardData(widgetData, reward, out rewardCount);
            // A pack reward whose sprite load returns null also ends up here and falls through to
            // the card check.
            if (rewardImage != null)
            {
                viewArgs.Add("RewardIcon", rewardImage).Add("RewardCount", rewardCount);
            }
            else if (reward.cardId != -1)
            {
                CollectionCardFrameViewConfiguration cardFrameConfig = RewardCardViewFactory.CreateCardFrameConfig(reward.cardId);
                viewArgs.Add("CardRewardConfig", cardFrameConfig);
                viewArgs.Add("RewardCount", 1);
            }
        }

        [CanBeNull]
        private Sprite GetPackIcon(string packId)
        {
            string art = PackDataModel.GetArtAsset(packId);
            // An art asset named "gold" gives the path "Store/PackArt2D/gold".
            string fullPath = string.Format(PACK_2D_PATH_FORMAT, art);
            return Loader.LoadResource<Sprite>(fullPath);
        }

        [CanBeNull]
        private Sprite GetImageFromRewardData(RewardsWidgetData widgetData, DailyBattleRewards reward, out int rewardCount)
        {
            // Checked in priority order sparks, tickets, gems, pack; only the first present reward
            // type is displayed, and the rest are ignored.
            if (reward.sparks > 0)
            {
                rewardCount = reward.sparks;
                return widgetData.SparkIcon;
            }

            if (reward.tickets > 0)
            {
                rewardCount = reward.tickets;
                return widgetData.TicketIcon;
            }

            if (reward.gems > 0)
            {
                rewardCount = reward.gems;
                return widgetData.GemIcon;
            }

            if (reward.pack.Count > 0)
            {
                rewardCount = 1;
                // Only the first pack is shown and the count is fixed at 1, however many packs
                // there are.
                return GetPackIcon(reward.pack[0]);
            }

            // A null image with a zero count makes FillRewardIconArgs try the card reward instead.
            rewardCount = 0;
            return null;
        }
    }
}
