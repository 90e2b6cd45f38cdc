/*
 * While a card is dragged, tells each possible target of the card's plays whether the drag
 * position hovers it. The card is then marked as over an active target if any of those targets
 * reports so.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using UnityEngine;

namespace BravoNor.Game
{
    public class NotifyOverlappingEntitiesCommand : HeroesCommand
    {
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }

        [Inject]
        public PlayCache PlayCache { private get; set; }

        [Inject]
        public DragModel DragModel { private get; set; }

        public override void Execute()
        {
            List<Play> plays = PlayCache.GetPlaysForCard(DragModel.CardEntityId);
            // If there are no cached plays for the dragged card, nothing is notified and the
            // card's flag is left as it was.
            if(plays != null)
            {
                bool isOverAnyActiveTargets = NotifyOverlappedTargetsOfPlays(plays);
                CardView cardView = ViewMap.GetViewObject<CardView>(DragModel.CardEntityId);
                cardView.SetIsOverActiveTarget(isOverAnyActiveTargets);
            }
        }

        private bool NotifyOverlappedTargetsOfPlays(IEnumerable<Play> plays)
        {
            bool isOverAnyActiveTargets = false;
            foreach (Play play in plays)
            {
                foreach (int targetId in play.Targets)
                {
                    // The call comes before the OR so that every target is notified; a target
                    // listed in several plays is notified once per listing.
                    bool isOverActiveTarget = NotifyOverlappedTarget(targetId);
                    isOverAnyActiveTargets = isOverActiveTarget || isOverAnyActiveTargets;
                }
            }

            return isOverAnyActiveTargets;
        }

        private bool NotifyOverlappedTarget(int targetId)
        {
            // A null or non-targetable view counts as not hovered.
            TargetableViewObject target = ViewMap.GetViewObject(targetId) as TargetableViewObject;

            if (target != null)
            {
                // The Vector2 cast drops the drag position's z.
                return target.HandleCardHover((Vector2)DragModel.DragPosition);
            }
            return false;
        }
    }
}
