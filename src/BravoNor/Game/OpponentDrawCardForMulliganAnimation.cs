/*
 * Mulligan draw for the opponent that shows nothing: it hides the card, parks it off camera at
 * (-99, -99, 0), and reports itself complete as soon as it starts. CanYield is always true.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class OpponentDrawCardForMulliganAnimation : DrawCardAnimation
    {
        private bool AnimationIsComplete = false;

        protected override void OnStarted()
        {
            Card.HideInHand();
            Vector3 outsideCameraPosition = new Vector3(-99f, -99f, 0f);
            Card.GetGameObject().transform.position = outsideCameraPosition;
            AnimationIsComplete = true;
        }

        public override bool IsCompleted()
        {
            return AnimationIsComplete;
        }

        public override bool CanYield()
        {
            return true;
        }
    }
}
