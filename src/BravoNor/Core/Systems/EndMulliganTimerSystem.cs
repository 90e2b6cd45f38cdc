/*
 * When the mulligan phase ends, removes the TurnTimer component from every player that has one and
 * writes one EndMulliganTimerRecord. If no player has a timer, nothing is recorded or changed.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
    public class EndMulliganTimerSystem : EffectSystem
    {
        [Inject]
        public History History { private get; set; }

        [Inject]
        public PlayerEntityFinder PlayerFinder { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<MulliganPhaseEndEffect>(HandleMulliganEnd);
        }

        void HandleMulliganEnd(MulliganPhaseEndEffect effect)
        {
            List<Entity> timedPlayers = PlayerFinder.FindPlayerEntitiesWithComponent(typeof(TurnTimer));

            if (ShouldEndTimer(timedPlayers))
            {
                EndTimer(timedPlayers);
            }
        }

        void EndTimer(IEnumerable<Entity> players)
        {
            // One record is added per mulligan end, before the timers are removed, not one per
            // player.
            History.AddRecord<EndMulliganTimerRecord>();

            foreach (Entity player in players)
            {
                player.RemoveComponent<TurnTimer>();
            }
        }

        bool ShouldEndTimer(ICollection<Entity> timedPlayers)
        {
             return timedPlayers.Count > 0;
        }
    }
}
