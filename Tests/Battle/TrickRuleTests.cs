/*
 * Builds the full configured game bindings with a fixed seed and the local services, then sets up
 * Plants with 2 sun and a hand, and Zombies with one lane fighter of 4 health. The Plants main
 * phase is queued so that Plants may play. Each trick is made as a card entity with a linked
 * effect entity and put in the hand. It is then played through the local PlayCardService, whose
 * reported failure is checked together with health, sun used and hand contents.
 */
using BravoNor.Core;
using BravoNor.Core.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;
using strange.extensions.injector.impl;
using Xunit;

namespace BravoNor.Tests.Battle
{
    // A trick is played from the hand in its player's phase at a target its effect may take; it
    // costs its sun, leaves the hand, and its effect lands on the chosen target. A trick the
    // player cannot pay for, or aimed where its effect cannot go, is refused and changes nothing.
    public class TrickRuleTests
    {
        private readonly InjectionBinder Binder = new InjectionBinder();
        private readonly EntityModel Model;
        private readonly Entity Plants;
        private readonly Entity Zombies;
        private readonly Entity Hand;
        private readonly Entity Fighter;

        public TrickRuleTests()
        {
            GameBinder.AddConfiguredBindings(Binder.injector,
                new ExternalBindings { CardDataProvider = new CardDataMapper(), CardDatabase = CardDatabase.GetInstance() },
                new SystemBindingConfig { RngSeed = 3 });
            LocalServiceBinder.AddBindings(Binder.injector);
            Model = Binder.GetInstance<EntityModel>();

            Plants = CreatePlayer<Plants>(2);
            Zombies = CreatePlayer<Zombies>(0);
            Hand = Model.CreateEntity();
            Hand.AddComponent<Hand>().MaxCards = 10;
            Plants.AddComponent<HandAssociation>().HandEntityId = Hand.Id;
            Model.CreateEntity().AddComponent<OneTimeEffectZone>();

            Entity lane = Model.CreateEntity();
            // The lane records the fighter by the model's next id before the entity exists, so
            // this relies on the following CreateEntity taking exactly that id.
            lane.AddComponent<Lane>().AddFighterForPlayer(Zombies.Id, Model.NextEntityId);
            Fighter = Model.CreateEntity();
            Fighter.AddComponent<Card>().Guid = 2;
            Fighter.AddComponent<Owner>().OwnerId = Zombies.Id;
            Fighter.AddComponent<Attack>().AttackValue.BaseValue = 1;
            Fighter.AddComponent<Health>().MaxHealth.BaseValue = 4;
            Fighter.AddComponent<LaneElement>().LaneIds.Add(lane.Id);

            // The Plants main phase at the head of the queue is what lets Plants play cards.
            var main = new MainPhaseBlockingEffect { PlayerId = Plants.Id };
            Binder.GetInstance<EffectCollection>().AddGroup(main);
        }

        private Entity CreatePlayer<TFaction>(int sun) where TFaction : class, Component
        {
            Entity player = Model.CreateEntity();
            player.AddComponent<Player>();
            player.AddComponent<TFaction>();
            player.AddComponent<Health>().MaxHealth.BaseValue = 20;
            player.AddComponent<SunCounter>().Amount.BaseValue = sun;
            return player;
        }

        // "Deal 3 damage to a fighter", chosen when the trick is played.
        private Entity CreateTrick(int cost)
        {
            Entity trick = Model.CreateEntity();
            trick.AddComponent<Card>().Guid = 1;
            trick.AddComponent<Owner>().OwnerId = Plants.Id;
            // Burst marks the card as a trick; the Plants player holds it, and its cost comes from
            // SunCost.
            trick.AddComponent<Burst>();
            trick.AddComponent<SunCost>().SunCostValue.BaseValue = cost;
            Entity effect = Model.CreateEntity();
            // The effect entity points back to the trick through SourceId, and the trick lists it
            // in EffectEntities.
            effect.AddComponent<EffectEntity>().SourceId = trick.Id;
            effect.AddComponent<PlayTrigger>();
            // PlayTrigger together with a SelfQuery source filter makes the effect fire when this
            // trick itself is played.
            effect.AddComponent<TriggerSourceFilter>().Query = new SelfQuery();
            var filter = effect.AddComponent<PrimaryTargetFilter>();
            filter.SelectionType = TargetSelectionType.Manual;
            // A manual target must have Attack: the fighter has one, but a hero made by
            // CreatePlayer does not, so a hero is not a valid target.
            filter.Query = new HasComponentQuery(typeof(Attack));
            effect.AddComponent<DamageEffectDescriptor>().DamageAmount = 3;
            trick.AddComponent<EffectEntities>().EntityIds.Add(effect.Id);
            // The trick goes into the hand through HandModifier, so a play can take it out of the
            // hand again.
            Binder.GetInstance<HandModifier>().AddCard(Hand, trick);
            return trick;
        }

        private ServiceFailure Play(Entity trick, int target)
        {
            // Resolves the PlayCardService bound under the local-service key.
            var service = Binder.GetInstance<PlayCardService>(PvpContextKey.LocalService);
            ServiceFailure result = ServiceFailure.DidNotFail;
            // Failures arrive only through OnFailure, so the result stays DidNotFail when nothing
            // is reported.
            service.OnFailure = failure => result = failure;
            service.Process(new Play(trick.Id, Plants.Id, new[] { target }) { Type = PlayType.PlayCard });
            return result;
        }

        [Fact]
        public void APlayedTrickPaysItsCostLeavesTheHandAndHitsTheChosenTarget()
        {
            Entity trick = CreateTrick(1);

            Assert.Equal(ServiceFailure.DidNotFail, Play(trick, Fighter.Id));

            // The fighter's 4 health minus 3 damage leaves 1, and the 1 sun cost is recorded as
            // used.
            Assert.Equal(1, Fighter.GetComponent<Health>().CalculateHealth());
            Assert.Equal(1, Plants.GetComponent<SunCounter>().AmountUsed);
            Assert.DoesNotContain(trick.Id, Hand.GetComponent<Hand>().CardIds);
            Assert.Equal(20, Zombies.GetComponent<Health>().CalculateHealth());
        }

        [Fact]
        public void ATrickThePlayerCannotPayForOrAimedWhereItCannotGoIsRefused()
        {
            Entity dear = CreateTrick(3);
            Entity cheap = CreateTrick(1);

            // A cost of 3 is more than the 2 sun Plants have, so the play gets InsufficientSun.
            Assert.Equal(ServiceFailure.InsufficientSun, Play(dear, Fighter.Id));
            // The Zombies hero has no Attack and fails the target filter, so the play gets
            // InvalidTarget.
            Assert.Equal(ServiceFailure.InvalidTarget, Play(cheap, Zombies.Id));

            // Neither refused play changed health or sun, and both tricks are still in the hand.
            Assert.Equal(4, Fighter.GetComponent<Health>().CalculateHealth());
            Assert.Equal(20, Zombies.GetComponent<Health>().CalculateHealth());
            Assert.Equal(0, Plants.GetComponent<SunCounter>().AmountUsed);
            Assert.Contains(dear.Id, Hand.GetComponent<Hand>().CardIds);
            Assert.Contains(cheap.Id, Hand.GetComponent<Hand>().CardIds);
        }
    }
}
