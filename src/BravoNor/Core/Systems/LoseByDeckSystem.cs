/*
 * On each DeathByDeckEffect, picks a losing player from the players matched by a composite query
 * and passes that player to the loss processor. The query and the comparer are built once per
 * system instance and reused for every effect.
 */
using System.Collections;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems {
    public class LoseByDeckSystem : EffectSystem {
        [Inject]
        public LossProccessor LossProccessor { private get; set; }

        private readonly IComparer PlayerComparer = new PlayerByDeckComparer();
        private readonly EntityQuery PlayerQuery = CreatePlayerDeckQuery();

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<DeathByDeckEffect>(ProcessEffect);
        }

        public void ProcessEffect(DeathByDeckEffect effect) {
            // The query and comparer are passed as they are; how one player is chosen when several
            // match is left to FindLosingPlayer.
            var losingPlayer = LossProccessor.FindLosingPlayer(PlayerQuery, PlayerComparer);
            LossProccessor.ProcessPotentialLoss(losingPlayer);
        }

        private static EntityQuery CreatePlayerDeckQuery() {
            // All added sub-queries must match, so a player qualifies only with all three
            // components and a pass of the empty-deck check.
            var playerQuery = new CompositeAllQuery();
            playerQuery.AddQuery(new HasComponentQuery(typeof(Player)));
            playerQuery.AddQuery(new HasComponentQuery(typeof(DeckAssociation)));
            playerQuery.AddQuery(new HasComponentQuery(typeof(DiesWhenDrawingOnEmpyDeck)));
            playerQuery.AddQuery(new PlayerWithEmptyDeckQuery());
            return playerQuery;
        }
    }
}
