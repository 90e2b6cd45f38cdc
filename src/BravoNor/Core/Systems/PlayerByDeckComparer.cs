/*
 * Orders players so that one with a Plants component comes first: both having it gives 0, a first
 * argument without it gives 1, and otherwise the result is -1.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems {
    public class PlayerByDeckComparer : Comparer<Entity> {
        public override int Compare(Entity player1, Entity player2) {
            var player1HasPlants = player1.HasComponent<Plants>();
            var player2HasPlants = player2.HasComponent<Plants>();
            if (player1HasPlants && player2HasPlants)
            {
                return 0;
            }
            if (!player1HasPlants)
            {
                return 1;
            }
            return -1;
        }
    }
}
