/*
 * Registers the sun-cost, play-to-lane, damage and death-check systems on one effect router, so a
 * single processing pass of the queue reaches all four rules. Helpers build players with sun, 20
 * health, a hand of up to 10 cards and a discard pile, and build fighters with an owner, a sun
 * cost, attack and health. Tests either queue one effect and process the queue, or queue a group
 * and process it once. They then read the resulting component state.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using Xunit;

namespace BravoNor.Tests.Battle
{
    // Playing a fighter costs its owner its sun cost and puts it in the lane it was played to;
    // damage comes off health, and a fighter with no health left leaves its lane.
    public class PlayAndDamageRuleTests
    {
        private readonly InjectionBinder Binder = new InjectionBinder();
        private readonly EntityModel Model;
        private readonly EffectCollection Effects;
        private readonly List<Effect> Queued = new List<Effect>();

        public PlayAndDamageRuleTests()
        {
            Binder.Bind<IInjector>().ToValue(Binder.injector);
            Binder.Bind<InstanceManager>().ToSingleton();
            Binder.Bind<EntityModel>().ToSingleton();
            Binder.Bind<EntityFinder>().ToSingleton();
            Binder.Bind<History>().ToSingleton();
            Binder.Bind<EffectCollection>().To<EffectQueue>().ToSingleton();
            Binder.Bind<EffectRouter>().ToSingleton();
            Binder.Bind<EffectCollectionProcessor>().ToSingleton();
            Binder.Bind<HandModifier>().ToSingleton();
            Binder.Bind<CardTypeUtils>().ToSingleton();
            Binder.Bind<PaySunCostSystem>().ToSingleton();
            Binder.Bind<PlayFighterToLaneSystem>().ToSingleton();
            Binder.Bind<DamageSystem>().ToSingleton();
            Binder.Bind<CheckDeathSystem>().ToSingleton();
            // Every system registers on the same router instance that the processor resolves, so
            // effects queued later find their handlers.
            var router = Binder.GetInstance<EffectRouter>();
            foreach (var system in new EffectSystem[] {
                Binder.GetInstance<PaySunCostSystem>(), Binder.GetInstance<PlayFighterToLaneSystem>(),
                Binder.GetInstance<DamageSystem>(), Binder.GetInstance<CheckDeathSystem>() })
            {
                system.RegisterEffectHandlers(router);
            }
            Model = Binder.GetInstance<EntityModel>();
            Effects = Binder.GetInstance<EffectCollection>();
        }


        /// <summary>
        /// The sun argument sets the base amount that plays spend from; the 20 base health is what
        /// the hero damage test subtracts from.
        /// </summary>
        private Entity CreatePlayer(int sun)
        {
            Entity player = Model.CreateEntity();
            player.AddComponent<Player>();
            player.AddComponent<SunCounter>().Amount.BaseValue = sun;
            player.AddComponent<Health>().MaxHealth.BaseValue = 20;
            Entity hand = Model.CreateEntity();
            hand.AddComponent<Hand>().MaxCards = 10;
            player.AddComponent<HandAssociation>().HandEntityId = hand.Id;
            Entity discard = Model.CreateEntity();
            discard.AddComponent<DiscardPile>();
            player.AddComponent<DiscardPileAssociation>().DiscardPileId = discard.Id;
            return player;
        }

        /// <summary>
        /// Every fighter made here shares card Guid 1; only cost, attack, health and owner differ.
        /// </summary>
        private Entity CreateFighter(Entity owner, int cost, int attack, int health)
        {
            Entity card = Model.CreateEntity();
            card.AddComponent<Card>().Guid = 1;
            card.AddComponent<Owner>().OwnerId = owner.Id;
            card.AddComponent<SunCost>().SunCostValue.BaseValue = cost;
            card.AddComponent<Attack>().AttackValue.BaseValue = attack;
            card.AddComponent<Health>().MaxHealth.BaseValue = health;
            return card;
        }

        /// <summary>
        /// Adds the effect as its own group and processes the queue straight away, so each Run
        /// fully resolves before the next one.
        /// </summary>
        private void Run(Effect effect)
        {
            Effects.AddGroup(effect);
            Binder.GetInstance<EffectCollectionProcessor>().ProcessEffects(Effects);
        }

        [Fact]
        public void PlayingAFighterPaysItsCostAndPutsItInItsLaneAtTheRequestedPlace()
        {
            Entity player = CreatePlayer(5);
            Entity hand = PlayerUtils.GetHandEntityFromPlayer(player, Model);
            Entity lane = Model.CreateEntity();
            lane.AddComponent<Lane>();
            Entity first = CreateFighter(player, 2, 1, 1);
            Entity second = CreateFighter(player, 3, 1, 1);
            Binder.GetInstance<HandModifier>().AddCard(hand, first);
            Binder.GetInstance<HandModifier>().AddCard(hand, second);

            // SelectedTargetIds names the lane, and the first fighter is played without an order
            // given.
            Run(new PlayCardEffect { PlayerId = player.Id, TargetId = first.Id, SelectedTargetIds = { lane.Id } });
            // OrderInTargetLocation 0 asks for the front, so the lane is expected to read second,
            // then first.
            Run(new PlayCardEffect { PlayerId = player.Id, TargetId = second.Id, SelectedTargetIds = { lane.Id }, OrderInTargetLocation = 0 });

            // Costs 2 + 3 add up to 5 sun used, and both cards have left the hand.
            Assert.Equal(5, player.GetComponent<SunCounter>().AmountUsed);
            Assert.Empty(hand.GetComponent<Hand>().CardIds);
            Assert.Equal(new List<int> { second.Id, first.Id }, lane.GetComponent<Lane>().GetFightersForPlayer(player.Id));
            Assert.Equal(new List<int> { lane.Id }, first.GetComponent<LaneElement>().LaneIds);
        }

        [Fact]
        public void AFighterDamagedToNoHealthLeavesItsLaneWhileAHurtOneStays()
        {
            Entity plants = CreatePlayer(0);
            Entity zombies = CreatePlayer(0);
            Entity laneEntity = Model.CreateEntity();
            Lane lane = laneEntity.AddComponent<Lane>();
            Entity wall = CreateFighter(plants, 1, 1, 5);
            Entity sneak = CreateFighter(zombies, 1, 3, 2);
            foreach (Entity fighter in new[] { wall, sneak })
            {
                lane.AddFighterForPlayer(fighter.GetComponent<Owner>().OwnerId, fighter.Id);
                fighter.AddComponent<LaneElement>().LaneIds.Add(laneEntity.Id);
            }

            // Both damage effects go in one group and are processed in one pass, so each fighter
            // strikes the other.
            Effects.AddGroup(new DamageEffect { SourceId = sneak.Id, TargetId = wall.Id, DamageAmount = 3, LaneId = laneEntity.Id },
                             new DamageEffect { SourceId = wall.Id, TargetId = sneak.Id, DamageAmount = 2, LaneId = laneEntity.Id });
            Binder.GetInstance<EffectCollectionProcessor>().ProcessEffects(Effects);

            // The wall's 5 health minus 3 leaves 2, so it stays in the lane.
            Assert.Equal(2, wall.GetComponent<Health>().CalculateHealth());
            Assert.Equal(new List<int> { wall.Id }, lane.GetFightersForPlayer(plants.Id));
            // The sneak's 2 health minus 2 leaves 0: its owner's lane list is expected to be null
            // rather than empty, and the fighter moves to InLimbo without a LaneElement.
            Assert.Null(lane.GetFightersForPlayer(zombies.Id));
            Assert.False(sneak.HasComponent<LaneElement>());
            Assert.True(sneak.HasComponent<InLimbo>());
        }

        [Fact]
        public void AQueuedBuffIsCopiedWithTheQueue()
        {
            var instances = Binder.GetInstance<InstanceManager>();
            // The descriptor turns into a BuffEffect with a null second argument, and its
            // AttackAmount and HealthAmount become AttackDelta and HealthDelta.
            Effects.AddGroup(new BuffEffectDescriptor { AttackAmount = 2, HealthAmount = 1 }.ToEffect(instances, null));

            var copy = new EffectQueue();
            // The copy is built into a separate queue through the same InstanceManager, and its
            // head is expected to be a BuffEffect with deltas 2 and 1.
            copy.DeepCopyFrom(Effects, instances);

            var buff = Assert.IsType<BuffEffect>(copy.Peek());
            Assert.Equal(new[] { 2, 1 }, new[] { buff.AttackDelta, buff.HealthDelta });
        }

        [Fact]
        public void DamageToAHeroComesOffItsHealth()
        {
            Entity plants = CreatePlayer(0);
            // A damage effect with no source or lane still lands on a hero: 20 − 6 = 14.
            Run(new DamageEffect { TargetId = plants.Id, DamageAmount = 6 });
            Assert.Equal(14, plants.GetComponent<Health>().CalculateHealth());
        }
    }
}
