/*
 * Keeps inspection panels that are out of use so they can be reused. Returned panels are queued by
 * concrete type and reparented under a holder object. Requests take the oldest queued panel of the
 * requested type, or get null when none is queued.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.CardInspection
{
    public class InspectionOverlayPanelPool
    {
        private readonly GameObject UnusedObjectAttachPoint;

        private readonly Queue<HeroInspectionPanelView> UnusedHeroInspectionPanels = new Queue<HeroInspectionPanelView>();
        private readonly Queue<CardInspectionPanelView> UnusedCardInspectionPanels = new Queue<CardInspectionPanelView>();

        public InspectionOverlayPanelPool(GameObject unusedObjectAttachPoint)
        {
            UnusedObjectAttachPoint = unusedObjectAttachPoint;

        }
        /// <summary>
        /// A view of any other RewardInspectionView type is not queued, but it is still moved under
        /// the holder.
        /// </summary>
        public void ReturnToPool(RewardInspectionView view)
        {
            if (view is CardInspectionPanelView)
            {
                UnusedCardInspectionPanels.Enqueue((CardInspectionPanelView)view);
            }
            else if (view is HeroInspectionPanelView)
            {
                UnusedHeroInspectionPanels.Enqueue((HeroInspectionPanelView)view);
            }
            
            StowPanel(view.GetGameObject());
        }

        public CardInspectionPanelView GetCardInspectionPanel()
        {
            // Null means the pool is empty, and callers must check for it.
            if (UnusedCardInspectionPanels.Count == 0)
            {
                return null;
            }

            CardInspectionPanelView cardInspectionPanelView = UnusedCardInspectionPanels.Dequeue();
            RevivePanel(cardInspectionPanelView.gameObject);

            return cardInspectionPanelView;
        }

        public HeroInspectionPanelView GetHeroInspectionPanel()
        {
            if (UnusedHeroInspectionPanels.Count == 0)
            {
                return null;
            }

            HeroInspectionPanelView heroInspectionPanelView = UnusedHeroInspectionPanels.Dequeue();
            RevivePanel(heroInspectionPanelView.gameObject);

            return heroInspectionPanelView;
        }
        
        private void StowPanel(GameObject panel)
        {
            // Passing false keeps the local position, rotation and scale values rather than
            // preserving world placement under the new parent.
            panel.gameObject.transform.SetParent(UnusedObjectAttachPoint.transform, false);
        }

        private void RevivePanel(GameObject panel)
        {

        }
    }
}
