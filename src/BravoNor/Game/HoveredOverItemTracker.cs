/*
 * Marks as hovered only the nearest card reported so far, and clears that card's hover flag when
 * it is replaced, stopped or reset.
 */
namespace BravoNor.Game
{
    public class HoveredOverItemTracker
    {
        private CardView ClosestCard;
        private float ClosestCardDistance;

        public HoveredOverItemTracker()
        {
            ClosestCardDistance = float.MaxValue;
        }

        public void TrackHoveredOverItem(CardView cardView, float distance)
        {
            // A different card takes over only when strictly closer. With card A tracked at 2.0,
            // card B at 3.0 is ignored and card C at 1.5 replaces A. Reporting the tracked card
            // again never updates its stored distance.
            if (ClosestCard != cardView && distance < ClosestCardDistance)
            {
                StopTrackingClosestCard();
                ClosestCardDistance = distance;
                ClosestCard = cardView;
                ClosestCard.SetIsCardHoveringOver(true);
            }
        }

        public void StopTracking(CardView cardView)
        {
            if (ClosestCard == cardView)
            {
                StopTrackingClosestCard();
            }
        }

        public void Reset()
        {
            StopTrackingClosestCard();
        }

        private void StopTrackingClosestCard()
        {
            if (ClosestCard != null)
            {
                ClosestCard.SetIsCardHoveringOver(false);
                ClosestCard = null;
                // Back to MaxValue so the next reported card is accepted at any distance.
                ClosestCardDistance = float.MaxValue;
            }
        }
    }
}
