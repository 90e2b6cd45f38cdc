/*
 * Builds an injection container with the turn and combat systems as singletons, then checks two
 * things: the order of the blocking phases a turn produces, and the order in which lanes fight.
 * Every effect the processor handles also goes to Record, so the fight test compares one flat list
 * of strings against the expected sequence.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Core.Systems;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using Xunit;

namespace BravoNor.Tests.Battle
{
    // A turn runs the zombies' phase, the plants' phase, the zombies' tricks and the fight; in the
    // fight the lanes go one after another in their combat order, and within a lane both sides
    // strike together before the dead are taken off.
    public class TurnAndCombatRuleTests
    {
        private readonly InjectionBinder Binder = new InjectionBinder();
        private readonly EntityModel Model;
        private readonly List<string> Handled = new List<string>();
        private readonly List<int> AttackGroups = new List<int>();

        public TurnAndCombatRuleTests()
        {
            // The binder's own injector is bound as IInjector, so any singleton that asks for an
            // injector gets the one that is building it.
            Binder.Bind<IInjector>().ToValue(Binder.injector);
            Binder.Bind<InstanceManager>().ToSingleton();
            Binder.Bind<EntityModel>().ToSingleton();
            Binder.Bind<EntityFinder>().ToSingleton();
            Binder.Bind<History>().ToSingleton();
            // EffectCollection resolves to one EffectQueue, so the queue the fight test fills is
            // the same one it hands to the processor.
            Binder.Bind<EffectCollection>().To<EffectQueue>().ToSingleton();
            Binder.Bind<EffectRouter>().ToSingleton();
            Binder.Bind<EffectCollectionProcessor>().ToSingleton();
            Binder.Bind<TurnEffectsFactory>().ToSingleton();
            Binder.Bind<CombatSystem>().ToSingleton();
            var router = Binder.GetInstance<EffectRouter>();
            Binder.GetInstance<CombatSystem>().RegisterEffectHandlers(router);
            // Record is registered for all effects, so the recorded list includes the effects the
            // test adds and any effects that handlers add while processing.
            router.RegisterForAllEffects(Record);
            Model = Binder.GetInstance<EntityModel>();
        }

        private void Record(Effect effect)
        {
            // An attack is noted by its striker, so fighter 100 gives "AttackInLaneEffect:100".
            // Every other effect is noted by its target, which the expected list shows as -1 for
            // CombatPhaseStartEffect and CheckDeathEffect.
            Handled.Add(effect.GetType().Name + ":" + (effect is AttackInLaneEffect ? effect.SourceId : effect.TargetId));
            if (effect is AttackInLaneEffect)
            {
                // Group ids are kept in handled order, so index 0 and 1 are the two strikes in the
                // first lane, and index 2 is the strike in the third lane.
                AttackGroups.Add(effect.EffectGroupId);
            }
        }

        private Entity CreatePlayer<TFaction>() where TFaction : class, Component
        {
            Entity player = Model.CreateEntity();
            player.AddComponent<Player>();
            player.AddComponent<TFaction>();
            return player;
        }

        private Entity CreateLane(int combatOrder)
        {
            Entity lane = Model.CreateEntity();
            lane.AddComponent<Lane>().CombatOrderIndex = combatOrder;
            return lane;
        }

        [Fact]
        public void TurnPhasesWaitOnTheirPlayerInOrderAndTheSurprisePhaseCanBeTurnedOff()
        {
            Entity zombies = CreatePlayer<Zombies>();
            Entity plants = CreatePlayer<Plants>();
            var factory = Binder.GetInstance<TurnEffectsFactory>();

            var turn = factory.CreateTurnEffects().ToList();
            var decisions = turn.Where(e => e is BlockingEffect).Select(e => e.GetType().Name + ":" + e.PlayerId).ToList();
            Assert.Equal(new[] {
                "MainPhaseBlockingEffect:" + zombies.Id,
                "MainPhaseBlockingEffect:" + plants.Id,
                "SurprisePhaseBlockingEffect:" + zombies.Id }, decisions);
            // Only the combat start's place, second to last, is checked; the effect after it is
            // not.
            Assert.IsType<CombatPhaseStartEffect>(turn[turn.Count - 2]);

            // The flag is read by each later call to CreateTurnEffects, so turning it off changes
            // only the next turn built.
            factory.SurprisePhaseEnabled = false;
            Assert.DoesNotContain(factory.CreateTurnEffects(), e => e is SurprisePhaseBlockingEffect);
        }

        [Fact]
        public void LanesFightInCombatOrderWithBothSidesStrikingTogether()
        {
            Entity zombies = CreatePlayer<Zombies>();
            Entity plants = CreatePlayer<Plants>();
            // Lanes are created out of combat order (2, 0, 1), so the recorded order shows sorting
            // by CombatOrderIndex rather than creation order.
            Entity third = CreateLane(2);
            Entity first = CreateLane(0);
            // This lane has no fighters, yet it still gets a start and end effect with no attack
            // or death check between them.
            Entity empty = CreateLane(1);
            first.GetComponent<Lane>().AddFighterForPlayer(zombies.Id, 100);
            first.GetComponent<Lane>().AddFighterForPlayer(plants.Id, 101);
            third.GetComponent<Lane>().AddFighterForPlayer(plants.Id, 102);

            var effects = Binder.GetInstance<EffectCollection>();
            effects.AddGroup(new CombatPhaseStartEffect());
            Binder.GetInstance<EffectCollectionProcessor>().ProcessEffects(effects);

            Assert.Equal(new[] {
                "CombatPhaseStartEffect:-1",
                "LaneCombatStartEffect:" + first.Id, "AttackInLaneEffect:100", "AttackInLaneEffect:101",
                "CheckDeathEffect:-1", "LaneCombatEndEffect:" + first.Id,
                "LaneCombatStartEffect:" + empty.Id, "LaneCombatEndEffect:" + empty.Id,
                "LaneCombatStartEffect:" + third.Id, "AttackInLaneEffect:102",
                "CheckDeathEffect:-1", "LaneCombatEndEffect:" + third.Id }, Handled);
            // Fighters 100 and 101 share a group because both sides strike together. Fighter 102
            // in a later lane gets a separate group.
            Assert.Equal(AttackGroups[0], AttackGroups[1]);
            Assert.NotEqual(AttackGroups[1], AttackGroups[2]);
        }
    }
}
