/*
 * At the start of the reveal phase, queues a RevealEffect for each face-down fighter on the board.
 * Lanes are walked in combat order, players within each lane in the order Lane.GetPlayersInLane
 * gives, and fighters in each player's order. The queued reveals follow that same order. Each
 * reveal is added after the current effect group, together with state check effects.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;

namespace BravoNor.Core.Systems
{
    public class RevealPhaseSystem : EffectSystem
    {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EffectCollection Effects { private get; set; }
        [Inject]
        public PlayableLocationEntityFinder LaneFinder { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public StateCheckEffectAdder StateCheckEffectAdder { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<RevealPhaseStartEffect>(ProcessEffect);
        }

        public void ProcessEffect(RevealPhaseStartEffect effect)
        {
            // Combat order decides which lane's cards are revealed first.
            var laneEntities = LaneFinder.FindLaneEntitiesInCombatOrder();

            foreach (var laneEntity in laneEntities)
            {
                AddRevealEffectsForCardInLane(laneEntity);
            }
        }

        private void AddRevealEffectsForCardInLane(Entity laneEntity)
        {
            var lane = laneEntity.GetComponent<Lane>();
            foreach (var owner in Lane.GetPlayersInLane(lane))
            {
                AddRevealEffectsForEachPlayer(lane, owner);
            }
        }

        private void AddRevealEffectsForEachPlayer(Lane lane, int playerId)
        {
            foreach (var fighterId in lane.GetFightersForPlayer(playerId))
            {
                AddRevealEffectForCard(fighterId);
            }
        }

        private void AddRevealEffectForCard(int cardId)
        {
            var card = Model.GetEntityById(cardId);
            // Face-up cards are skipped here; RevealSystem checks FaceDown again when the effect
            // runs.
            if (card.HasComponent<FaceDown>())
            {
                AddRevealEffect(card);
            }
        }

        private void AddRevealEffect(Entity target)
        {
            // The effect is taken from the instance pool rather than newly allocated.
            var effect = Instances.Acquire<RevealEffect>();
            effect.TargetId = target.Id;
            // Each reveal gets its own AddAfterCurrentGroup call, followed by its own request for
            // state check effects after the current group.
            Effects.AddAfterCurrentGroup(effect);
            StateCheckEffectAdder.AddStateCheckEffectsAfterCurrentGroup();
        }
    }
}
