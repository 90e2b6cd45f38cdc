/*
 * When executed, dispatches a card inspection overlay for the single injected card id, with
 * crafting shown and wrapping off.
 */
using BravoNor.CardInspection;
using System.Collections.Generic;
using strange.extensions.command.impl;


namespace BravoNor.UI.RewardFactory
{
    public class ShowRewardCardViewCommand : Command
    {
        [Inject]
        public int CardId { private get; set; }
        [Inject]
        public ShowCardInspectionOverlaySignal ShowCardInspectionSignal { private get; set; }

        public override void Execute()
        {
            var config = CreateOverlayConfig();
            ShowCardInspectionSignal.Dispatch(config);
        }

        private CardInspectionOverlayConfig CreateOverlayConfig()
        {
            var config = new CardInspectionOverlayConfig();
            // A one-item list makes index 0 the only valid start, and with wrapping off there is
            // nothing to page to.
            config.ItemsToBeViewed = new List<InspectionItem> { new InspectionItem(CardId) };
            config.InitiallyViewedItemIndex = 0;
            config.ShowCrafting = true;
            config.Wrapping = false;

            return config;
        }
    }
}
