/*
 * Fills a RewardsComponent from a GuiArguments bag keyed by the constants below. Apply sets up the
 * day markers and the amount first, then the reward icon, the title and the optional card view,
 * each from its own key. The title and the card config are optional: when their keys are missing,
 * the title is blanked and the card holder hidden. The card view is instantiated from the widget
 * data prefab on first use and kept on the component for later Apply calls.
 */
using JetBrains.Annotations;
using BravoNor.DailyBattle;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.DailyBattle
{
    public class RewardComponentAdapter : ViewGuiArgsAdapter<RewardsComponent>
    {
        public const string DAY_COUNT_KEY = "DayCount";
        public const string REWARD_ICON_KEY = "RewardIcon";
        public const string CARD_REWARD_CONFIG_KEY = "CardRewardConfig";
        public const string REWARD_COUNT_KEY = "RewardCount";
        public const string TITLE_FORMAT_KEY = "Title";
        public const string START_DAY_INDEX_KEY = "StartDayIndex";
        public const string COMPLETED_DAY_COUNT_KEY = "CompletedDayCount";

        public void Apply(RewardsComponent view, GuiArguments args)
        {
            // The three keys map to SetupMarkers' start index, completed count and total count, in
            // that order.
            view.SetupMarkers(
                args.Get<int>(START_DAY_INDEX_KEY),
                args.Get<int>(COMPLETED_DAY_COUNT_KEY),
                args.Get<int>(DAY_COUNT_KEY));

            view.SetAmount(args.Get<int>(REWARD_COUNT_KEY));

            SetReward(view, args);
            SetTitle(view, args);
            SetupCardConfiguration(view, args);
        }

        private void SetReward(RewardsComponent view, GuiArguments args)
        {
            var icon = args.Get<Sprite>(REWARD_ICON_KEY);
            
            view.SetRewardIcon(icon);
        }

        private void SetTitle(RewardsComponent view, GuiArguments args)
        {
            // Both the format and the day count are needed to build a title; for example a format
            // "Day {0}" with DayCount 3 yields "Day 3".
            if (!args.Contains(TITLE_FORMAT_KEY) || !args.Contains(DAY_COUNT_KEY))
            {
                view.SetTitle(string.Empty);
                return;
            }
            
            view.SetTitle(string.Format(args.Get<string>(TITLE_FORMAT_KEY), args.Get<int>(DAY_COUNT_KEY)));
        }
        
        private void SetupCardConfiguration(RewardsComponent view, GuiArguments args)
        {
            if (!args.Contains(CARD_REWARD_CONFIG_KEY))
            {
                view.SetCardViewVisible(false);
                return;
            }

            view.SetCardViewVisible(true);
            
            var cardFrameConfig = args.Get<CollectionCardFrameViewConfiguration>(CARD_REWARD_CONFIG_KEY);
            // An existing card view is reused and only a missing one is created. Creation can
            // return null, which leaves CardView null and skips configuration.
            view.CardView = view.CardView ?? CreateCardRewardIconView(view);

            if (view.CardView != null)
            {
                ApplyCardConfiguration(cardFrameConfig, view.CardView);
            }
        }
        
        private void ApplyCardConfiguration(CollectionCardFrameViewConfiguration cardFrameConfig, CollectionCardFrameView frameView)
        {
            cardFrameConfig.Apply(frameView);
        }
        
        [CanBeNull]
        private CollectionCardFrameView CreateCardRewardIconView(RewardsComponent view)
        {
            if (view.CardViewHolder == null)
            {
                return null;
            }
            
            // The copy is parented under the holder without keeping its world position. It is then
            // moved to first sibling, so it draws behind the holder's other children.
            var cardView = Object.Instantiate(view.WidgetData.CardViewRewardPrefab);
            if (cardView == null)
            {
                return null;
            }
            
            cardView.transform.SetParent(view.CardViewHolder.transform, false);
            cardView.transform.SetAsFirstSibling();

            // Returns null when the prefab instance has no CollectionCardFrameView.
            return cardView.GetComponent<CollectionCardFrameView>();
        }
    }
}
