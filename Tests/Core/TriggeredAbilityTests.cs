/*
 * Builds entities in an EntityModel taken from the game's own bindings and runs effects through
 * EffectCollectionProcessor. The players and cards it makes are checked by their health
 * afterwards. The second test copies a card's effect entities between models with CardCopier.
 */
using BravoNor.Core;
using BravoNor.Core.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using Xunit;

namespace BravoNor.Tests.Core
{
    // A card's triggered ability ("when this is hurt, hit the zombie hero for 2") is an effect
    // entity holding a trigger, a condition and a target filter; the game's own bindings wake it
    // when its event happens to its card and leave it asleep otherwise.
    public class TriggeredAbilityTests
    {
        private readonly InjectionBinder Binder = new InjectionBinder();
        private readonly EntityModel Model;
        private readonly EffectCollection Effects;

        public TriggeredAbilityTests()
        {
            // Empty card data, the shared card database and a fixed RNG seed of 7.
            GameBinder.AddConfiguredBindings(Binder.injector,
                new ExternalBindings { CardDataProvider = new CardDataMapper(), CardDatabase = CardDatabase.GetInstance() },
                new SystemBindingConfig { RngSeed = 7 });
            Model = Binder.GetInstance<EntityModel>();
            Effects = Binder.GetInstance<EffectCollection>();
        }

        /// <summary>
        /// The faction type parameter is added as a marker component, which is what the Zombies
        /// target filter matches.
        /// </summary>
        private Entity CreatePlayer<TFaction>() where TFaction : class, Component
        {
            Entity player = Model.CreateEntity();
            player.AddComponent<Player>();
            player.AddComponent<TFaction>();
            player.AddComponent<Health>().MaxHealth.BaseValue = 20;
            return player;
        }

        /// <summary>
        /// Each fighter has card guid 1, its owner's id and 5 max health.
        /// </summary>
        private Entity CreateFighter(Entity owner)
        {
            Entity card = Model.CreateEntity();
            card.AddComponent<Card>().Guid = 1;
            card.AddComponent<Owner>().OwnerId = owner.Id;
            card.AddComponent<Health>().MaxHealth.BaseValue = 5;
            return card;
        }

        private void AddHurtAbility(Entity card)
        {
            Entity ability = Model.CreateEntity();
            ability.AddComponent<EffectEntity>().SourceId = card.Id;
            ability.AddComponent<DamageTrigger>();
            // SelfQuery limits the trigger to damage dealt to the ability's own card.
            ability.AddComponent<TriggerTargetFilter>().Query = new SelfQuery();
            // Only entities carrying the Zombies component are targets, so the zombie player is
            // hit and the plant player is not.
            ability.AddComponent<PrimaryTargetFilter>().Query = new HasComponentQuery(typeof(Zombies));
            ability.AddComponent<DamageEffectDescriptor>().DamageAmount = 2;
        }

        /// <summary>
        /// Adds the effect as a group and processes the collection. The checks run right after, so
        /// any triggered damage must resolve within this call.
        /// </summary>
        private void Run(Effect effect)
        {
            Effects.AddGroup(effect);
            Binder.GetInstance<EffectCollectionProcessor>().ProcessEffects(Effects);
        }

        [Fact]
        public void AnAbilityFiresWhenItsEventHappensToItsCardAndNotOtherwise()
        {
            Entity plants = CreatePlayer<Plants>();
            Entity zombies = CreatePlayer<Zombies>();
            Entity withAbility = CreateFighter(plants);
            Entity without = CreateFighter(plants);
            AddHurtAbility(withAbility);

            // Damage to the other card and a heal on the ability's card both leave the ability
            // asleep, so the zombie hero stays at 20.
            Run(new DamageEffect { TargetId = without.Id, DamageAmount = 1 });
            Run(new HealEffect { TargetId = withAbility.Id });
            Assert.Equal(20, zombies.GetComponent<Health>().CalculateHealth());

            Run(new DamageEffect { TargetId = withAbility.Id, DamageAmount = 1 });
            // Traced: the fighter drops from 5 to 4, the zombie hero from 20 to 20 − 2 = 18, and
            // the plant hero is untouched at 20.
            Assert.Equal(4, withAbility.GetComponent<Health>().CalculateHealth());
            Assert.Equal(18, zombies.GetComponent<Health>().CalculateHealth());
            Assert.Equal(20, plants.GetComponent<Health>().CalculateHealth());
        }

        [Fact]
        public void ACopiedCardsHeraldNamesTheCopysEffectNotTheOriginals()
        {
            // A separate source model holds the original card and its two effect entities.
            var source = new EntityModel();
            Entity card = source.CreateEntity();
            Entity herald = source.CreateEntity(), heralded = source.CreateEntity();
            herald.AddComponent<EffectEntity>();
            herald.AddComponent<HeraldEntities>().EntityIds.Add(1);
            heralded.AddComponent<EffectEntity>();
            card.AddComponent<EffectEntities>().EntityIds.AddRange(new[] { herald.Id, heralded.Id });
            CreatePlayer<Plants>();
            Entity target = Model.CreateEntity();

            // Copies the card's effect entities into Model as new entities, listed on the target
            // in the same order.
            new CardCopier(source).Copy(card, target, Model, Binder.GetInstance<InstanceManager>());

            var copies = target.GetComponent<EffectEntities>().EntityIds;
            // copies[0] is the herald's copy. Its list must hold exactly the copy's second effect
            // id, copies[1].
            Assert.Equal(new[] { copies[1] }, Model.GetEntityById(copies[0]).GetComponent<HeraldEntities>().EntityIds);
        }
    }
}
