/*
 * Orders entities by board position. Entities without a LaneElement sort before those in a lane.
 * Lane entities are ordered by the CombatOrderIndex of their first lane. Inside one lane, an
 * Environment entity goes last, entities of different owners are split by whether the owning
 * player has the Zombies component, and entities of the same owner follow the lane's own order.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems
{
    public class LocationSorter : Comparer<Entity>
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public override int Compare(Entity entity1, Entity entity2)
        {
            var laneElement1 = entity1.GetComponent<LaneElement>();
            var laneElement2 = entity2.GetComponent<LaneElement>();

            // Two entities with no LaneElement compare equal; if only one lacks it, that one sorts
            // first.
            if (laneElement1 == null)
            {
                return laneElement2 != null ? -1 : 0;
            }
            
            if (laneElement2 == null)
            {
                return 1;
            }

            return CompareByLane(entity1, entity2, laneElement1, laneElement2);
        }

        private int CompareByLane(Entity entity1, Entity entity2, LaneElement laneElement1, LaneElement laneElement2)
        {
            // Only the first lane id of each element is used, so each LaneIds list must be
            // non-empty and each id must resolve to an entity with a Lane component.
            var laneEntity1 = Model.GetEntityById(laneElement1.LaneIds[0]);
            var laneEntity2 = Model.GetEntityById(laneElement2.LaneIds[0]);
            var lane1 = laneEntity1.GetComponent<Lane>();
            var lane2 = laneEntity2.GetComponent<Lane>();

            var laneCompare = lane1.CombatOrderIndex.CompareTo(lane2.CombatOrderIndex);
            if (laneCompare != 0)
            {
                return laneCompare;
            }

            // An equal CombatOrderIndex is treated as the same lane, so the first entity's lane
            // supplies the in-lane ordering.
            return CompareEntitiesInSameLane(laneEntity1, entity1, entity2);
        }
        
        private int CompareEntitiesInSameLane(Entity laneEntity, Entity entity1, Entity entity2)
        {
            var lane = laneEntity.GetComponent<Lane>();

            // The Environment checks come before any Owner lookup, so an entity that returns here
            // needs no Owner component.
            if (entity1.HasComponent<Engine.Components.Environment>())
            {
                return 1;
            }
            if (entity2.HasComponent<Engine.Components.Environment>())
            {
                return -1;
            }

            // Past the Environment checks, both entities must carry an Owner component.
            var player1 = entity1.GetComponent<Owner>().OwnerId;
            var player2 = entity2.GetComponent<Owner>().OwnerId;
            
            return player1 == player2 ? CompareByOrderInLane(entity1.Id, entity2.Id, lane) : 
                ComparePlayersByFaction(player1, player2);
        }

        private int ComparePlayersByFaction(int player1Id, int player2Id)
        {
            var player1 = Model.GetEntityById(player1Id);
            var player2 = Model.GetEntityById(player2Id);
            var player1IsZombies = player1.HasComponent<Zombies>();
            var player2IsZombies = player2.HasComponent<Zombies>();
            // A Zombies owner sorts before a non-Zombies owner; every other pairing returns 1.
            return player1IsZombies && !player2IsZombies ? -1 : 1;
        }

        private static int CompareByOrderInLane(int entityId1, int entityId2, Lane lane)
        {
            // The lower order in the lane sorts first.
            int orderInLane1 = lane.GetOrderInLane(entityId1);
            int orderInLane2 = lane.GetOrderInLane(entityId2);
            return orderInLane1.CompareTo(orderInLane2);
        }
    }
}
