/*
 * At the start of the mulligan phase, starts a turn timer for all players who have a Mulligan
 * component, but only if at least one of them has TimedTurns. Starting writes one
 * StartMulliganTimerRecord and adds TurnTimer to every such player, including those without
 * TimedTurns.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems {
    public class StartMulliganTimerSystem : EffectSystem {
        [Inject]
        public History History { private get; set; }

        [Inject]
        public PlayerEntityFinder PlayerFinder { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<MulliganPhaseStartEffect>(HandleMulliganStart);
        }

        private void HandleMulliganStart(MulliganPhaseStartEffect effect) {
            List<Entity> mulliganPlayers = PlayerFinder.FindPlayerEntitiesWithComponent(typeof(Mulligan));
            if(ShouldStartTimer(mulliganPlayers)) {
                StartTimer(mulliganPlayers);
            }
        }

        private bool ShouldStartTimer(IEnumerable<Entity> mulliganPlayers) {
            // An empty player list returns false, so no record is written and no timer is added.
            foreach(Entity playerEntity in mulliganPlayers) {
                if(playerEntity.HasComponent<TimedTurns>()) {
                    return true;
                }
            }
            return false;
        }

        private void StartTimer(IEnumerable<Entity> mulliganPlayers) {
            History.AddRecord<StartMulliganTimerRecord>();
            foreach(Entity playerEntity in mulliganPlayers) {
                playerEntity.AddComponent<TurnTimer>();
            }
        }
    }
}
