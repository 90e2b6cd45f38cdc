/*
 * Toggles a debug view of the opponent hand that shows the card faces and spreads the cards out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    public class OpponentHandViewComponent : HandViewComponent
    {
        /// <summary>
        /// Each call shifts position and spacing by a fixed amount and scales tween time by 4, so
        /// show and hide cancel out only when calls alternate; two shows in a row shift the hand
        /// twice. Example: with TweenAnimationTime 1, show makes it 0.25 and hide restores 1.
        /// </summary>
        public void CheatShowCardsInHand(bool show)
        {
            List<CardView> cardsInHand = GetCardsInHand();
            if (show)
            {
                GetGameObject().transform.localPosition += new Vector3(2, -1.5f, 0f);
                MultiRowDistanceBetweenCards += new Vector3(2, 0, 0);
                SingleRowDistanceBetweenCards += new Vector3(2, 0, 0);
                SmallMultiRowDistanceBetweenCards += new Vector3(2, 0, 0);
                TweenAnimationTime /= 4;
                foreach (CardView card in cardsInHand)
                {
                    card.ShowInHand();
                }
            }
            else
            {
                GetGameObject().transform.localPosition += new Vector3(-2, 1.5f, 0f);
                MultiRowDistanceBetweenCards -= new Vector3(2, 0, 0);
                SingleRowDistanceBetweenCards -= new Vector3(2, 0, 0);
                SmallMultiRowDistanceBetweenCards -= new Vector3(2, 0, 0);
                TweenAnimationTime *= 4;
                foreach (CardView card in cardsInHand)
                {
                    card.HideInHand();
                }
            }
            RepositionCards();
        }
    }
}
