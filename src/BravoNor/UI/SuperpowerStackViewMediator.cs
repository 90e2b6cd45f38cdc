/*
 * Connects a SuperpowerStackView to app signals through StrangeIoC. OnRegister subscribes handlers
 * to the view's card-tap and close signals, and OnRemove detaches the same handlers. A card tap
 * opens the card inspection overlay over all of the view's cards, starting at the tapped one, and
 * closing pops this screen from the screen loader.
 */
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Game;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI {
    public class SuperpowerStackViewMediator : Mediator {

        [Inject]
        public SuperpowerStackView View { private get; set; }
        
        [Inject]
        public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal{ private get; set; }
        
        [Inject]
        public ScreenLoader ScreenLoader{ private get; set; }
        
        public override void OnRegister() {
            View.CardTappedAtIndexSignal.AddListener(HandleCardTapped);
            View.CloseButtonTapped.AddListener(DismissScreen);
        }

        public override void OnRemove() {
            View.CardTappedAtIndexSignal.RemoveListener(HandleCardTapped);
            View.CloseButtonTapped.RemoveListener(DismissScreen);
        }

        void HandleCardTapped(int index) {
            List<InspectionItem> items = new List<InspectionItem>();
            
            // One inspection item per card id, in the view's order, so the tapped index lines up;
            // tapping index 2 of three ids opens the third card with the other two still
            // browsable.
            foreach (var cardId in View.ViewData.CardIds) {
                items.Add(new InspectionItem(cardId));
            }
            
            var config = new CardInspectionOverlayConfig() {
                InitiallyViewedItemIndex = index,
                ItemsToBeViewed = items
            };
            ShowCardInspectionOverlaySignal.Dispatch(config);
        }
        
        void DismissScreen() {
            ScreenLoader.PopScreenByName("SuperpowerStack");
        }
    }
}
