/*
 * Connects the opponent hand view to the rest of the game: on registration it maps the view under
 * its ViewId and starts listening for the show-cards signal. Showing the cards also adds a
 * collider and a tap gesture to the hand object, so a tap resolves to the card under it and goes
 * out as an EntityTappedSignal. Hiding the cards destroys both components again.
 */
using System;
using BravoNor.Engine.Utilities;
using BravoNor.PVP;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using TouchScript.Gestures;
using UnityEngine;

namespace BravoNor.Game
{
    public class OpponentHandViewMediator : Mediator
    {
        [Inject]
        public OpponentHandViewComponent View { private get; set; }
        [Inject]
        public NonEntityViewMapper NonEntityViewMapper { private get; set; }
        [Inject]
        public ShowCardsInOpponentHandSignal ShowCardsInOpponentHandSignal { private get; set; }
        [Inject]
        public EntityTappedSignal EntityTappedSignal { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            NonEntityViewMapper.AddViewObject(View.ViewId, View);
            ShowCardsInOpponentHandSignal.AddListener(HandleShowCards);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            ShowCardsInOpponentHandSignal.RemoveListener(HandleShowCards);
        }

        private void HandleShowCards(bool show)
        {
            View.CheatShowCardsInHand(show);

            if (show)
            {
                // EnableTap adds new components on every call, so it depends on show and hide
                // calls alternating.
                EnableTap();
            }
            else
            {
                DisableTap();
            }
        }

        private void EnableTap()
        {
            var boxCollider = View.GetGameObject().AddComponent<BoxCollider>();
            // Gives the tap gesture a collider to hit, sized 30 by 5 by 1 in the object's local
            // units.
            boxCollider.size = new Vector3(30f, 5f, 1f);

            var tapGesture = View.GetGameObject().AddComponent<TapGesture>();
            tapGesture.Tapped += TapGestureOnTapped;
        }

        private void DisableTap()
        {
            var tapGesture = View.GetGameObject().GetComponent<TapGesture>();
            var boxCollider = View.GetGameObject().GetComponent<BoxCollider>();

            // Unity destroys these components at the end of the frame, not immediately.
            UnityEngine.Object.Destroy(tapGesture);
            UnityEngine.Object.Destroy(boxCollider);
        }

        private void TapGestureOnTapped(object sender, EventArgs args)
        {
            var tapGesture = View.GetGameObject().GetComponent<TapGesture>();
            Vector3 tappedAt = VectorUtils.ScreenToWorldPoint(tapGesture.ScreenPosition);
            CardView tappedCard = View.GetCardTappedAt(tappedAt);
            if (tappedCard != null)
            {
                // Cards whose entity id is -1 are ignored and raise no signal.
                if (tappedCard.GetCardEntityId() != -1)
                    EntityTappedSignal.Dispatch(new EntityGestureData()
                    {
                        TappedEntityId = tappedCard.GetCardEntityId()
                    });
            }
        }
    }
}
