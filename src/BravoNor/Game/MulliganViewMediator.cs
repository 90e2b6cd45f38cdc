/*
 * Connects the mulligan screen view to game signals. On register it maps the view under
 * LocalMulliganScreen, listens for taps, fills in the speech bubble text and listens for a forced
 * end. OnRemove undoes the tap and forced-end subscriptions. Each tap is tried in turn as a
 * refresh-button press, a card inspection and a done-button press, and the first one that applies
 * ends handling.
 */
using TouchScript.Gestures;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class MulliganViewMediator : Mediator
    {
        [Inject]
        public MulliganViewComponent View { private get; set; }
        
        [Inject]
        public NonEntityViewMapper NonEntityViewMapper { private get; set; }

        [Inject]
        public EntityTappedSignal EntityTappedSignal { private get; set; }

        [Inject]
        public MulliganCardSignal MulliganCardSignal { private get; set; }

        [Inject]
        public MulliganEnder MulliganEnder { private get; set; }

        [Inject]
        public MulliganTextDecider TextDecider { private get; set; }

        [Inject]
        public ForceEndTurnSignal ForcedEndMulliganSignal { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            NonEntityViewMapper.AddViewObject(NonEntityViewId.LocalMulliganScreen, View);
            View.TapGesture.Tapped += TapGestureOnTapped;
            View.SetSpeechBubbleTextString(TextDecider.GetSpeechBubbleText());
            ForcedEndMulliganSignal.AddListener(ShowEndButtonPressed);
        }

        /// <summary>
        /// Removes its own listener, so a forced end shows the pressed state only once. This path
        /// does not call MulliganEnder, unlike a done tap.
        /// </summary>
        void ShowEndButtonPressed()
        {
            View.ShowEndMulliganButtonPressed();
            ForcedEndMulliganSignal.RemoveListener(ShowEndButtonPressed);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.TapGesture.Tapped -= TapGestureOnTapped;
            ForcedEndMulliganSignal.RemoveListener(ShowEndButtonPressed);
        }

        void TapGestureOnTapped(object sender, System.EventArgs args)
        {
            // The screen position is turned into world space with the main camera, since the
            // view's hit tests work in world coordinates.
            Vector3 pressPosition = Camera.main.ScreenToWorldPoint(View.TapGesture.ScreenPosition);

            if (TryHandleMulligan(pressPosition))
            {
                return;
            }

            if (TryHandleCardInspection(pressPosition))
            {
                return;
            }

            TryHandleEndMulligan(pressPosition);
        }

        private bool TryHandleMulligan(Vector3 pressPosition)
        {
            MulliganViewComponent.MulliganButton button = View.FindTappedMulliganButton(pressPosition);
            if (MulliganButtonTapped(button))
            {
                HandleMulliganButtonTapped(button);
                return true;
            }

            return false;
        }

        private void HandleMulliganButtonTapped(MulliganViewComponent.MulliganButton mulliganButton)
        {
            mulliganButton.ButtonObj.HandleTapped();
            // Once WasTapped is set, later taps on this button fail MulliganButtonTapped and fall
            // through to card inspection or the done button.
            mulliganButton.WasTapped = true;
            CardView cardToRefresh = mulliganButton.AssociatedCard;
            UpdateMulliganedCardVisuals(cardToRefresh);
        }

        private void UpdateMulliganedCardVisuals(CardView associatedCard)
        {
            // Sends the card's entity id for the mulligan request, then rotates the card out.
            MulliganCardSignal.Dispatch(associatedCard.GetCardEntityId());
            View.AnimateRefreshedCard(associatedCard);
        }

        private static bool MulliganButtonTapped(MulliganViewComponent.MulliganButton mulliganButton)
        {
            return (mulliganButton != null && mulliganButton.WasTapped == false);
        }

        private bool TryHandleCardInspection(Vector3 pressPosition)
        {
            CardView tappedCard = View.GetCardTappedAt(pressPosition);
            // A card whose entity id is -1 is not sent for inspection, and the tap falls through
            // to the done-button check.
            if (tappedCard != null && tappedCard.GetCardEntityId() != -1)
            {
                EntityGestureData data = new EntityGestureData()
                {
                    TappedEntityId = tappedCard.GetCardEntityId()
                };
                EntityTappedSignal.Dispatch(data);

                return true;
            }

            return false;
        }

        private void TryHandleEndMulligan(Vector3 pressPosition)
        {
            // Clicked the done button
            if (View.HasTappedButton(pressPosition))
            {
                // The pressed state is shown before MulliganEnder runs, and the forced-end
                // listener is removed so that a later forced end does not repeat it.
                ShowEndButtonPressed();
                MulliganEnder.EndMulligans();
            }
        }
    }
}
