/*
 * Helpers for damage visuals. They find the lane view that holds a card view, tell whether a card
 * belongs to the local player, and ask a lane for the damage position on one side.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Core.Systems.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class DamageVisualUtility
    {
        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public EntityViewMapper ViewMap { private get; set; }

        [Inject]
        public PlayableLocationEntityFinder PlayableLocationFinder { private get; set; }

        public LaneViewController GetLaneViewForCard(CardView card)
        {
            // Checks each lane's view in turn and returns the first one that contains the card. It
            // returns null if none does, so callers must handle a card that is in no lane.
            List<Entity> lanes = PlayableLocationFinder.FindLaneEntities();
            foreach (Entity lane in lanes)
            {
                LaneViewController laneViewController = ViewMap.GetViewObject<LaneViewController>(lane.Id);
                if (laneViewController.Contains(card))
                {
                    return laneViewController;
                }
            }
            return null;
        }

        public bool IsAttackerLocal(CardView card)
        {
            return GameModel.IsLocalPlayersCard(card.GetCardEntityId());
        }

        public Vector3 GetDamageTargetPosition(LaneViewController lane, bool isLocal)
        {
            return lane.GetPlayerDamagePosition(isLocal);
        }
    }
}
