/*
 * Builds a small injection context with an effect queue, its router and processor, and the
 * end-mulligan system as the only registered rules. It then makes two players, each with a hand
 * and the Mulligan marker. Tests put blocking effects on the queue directly, send plays through a
 * synchronous runner, and check the ServiceFailure that comes back along with the queue head. The
 * order of the Queue calls is the order in which the game waits on those effects.
 */
using BravoNor.Core.Systems;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using Xunit;

namespace BravoNor.Tests.Battle
{
    // The plays of a local game go through the services, which answer only the effect the game
    // waits on and only for the player it waits on, then run the rules until the next decision.
    public class LocalServiceRuleTests
    {
        private readonly InjectionBinder Binder = new InjectionBinder();
        private readonly EntityModel Model;
        private readonly EffectCollection Effects;
        private readonly Entity Zombies;
        private readonly Entity Plants;

        public LocalServiceRuleTests()
        {
            // Binds IInjector to this binder's own injector, so singletons that ask for an
            // injector resolve from this context.
            Binder.Bind<IInjector>().ToValue(Binder.injector);
            Binder.Bind<InstanceManager>().ToSingleton();
            Binder.Bind<EntityModel>().ToSingleton();
            Binder.Bind<History>().ToSingleton();
            Binder.Bind<EffectCollection>().To<EffectQueue>().ToSingleton();
            Binder.Bind<EffectRouter>().ToSingleton();
            Binder.Bind<EffectCollectionProcessor>().ToSingleton();
            Binder.Bind<EndMulliganSystem>().ToSingleton();
            // Only EndMulliganSystem registers handlers, so it supplies the only rules the
            // processor can run after a play here.
            Binder.GetInstance<EndMulliganSystem>().RegisterEffectHandlers(Binder.GetInstance<EffectRouter>());

            Model = Binder.GetInstance<EntityModel>();
            Effects = Binder.GetInstance<EffectCollection>();
            Zombies = CreatePlayer<Zombies>();
            Plants = CreatePlayer<Plants>();
        }

        /// <summary>
        /// The Mulligan component marks a player as still choosing, and HandAssociation links the
        /// player to a separate hand entity by id.
        /// </summary>
        private Entity CreatePlayer<TFaction>() where TFaction : class, Component
        {
            Entity player = Model.CreateEntity();
            player.AddComponent<Player>();
            player.AddComponent<TFaction>();
            player.AddComponent<Mulligan>();
            Entity hand = Model.CreateEntity();
            hand.AddComponent<Hand>();
            player.AddComponent<HandAssociation>().HandEntityId = hand.Id;
            return player;
        }

        /// <summary>
        /// InitialDraw marks the card as part of the opening hand, and the card is added to the
        /// hand the player's HandAssociation points at.
        /// </summary>
        private Entity DrawOpeningCard(Entity player)
        {
            Entity card = Model.CreateEntity();
            card.AddComponent<Owner>().OwnerId = player.Id;
            card.AddComponent<InitialDraw>();
            Model.GetComponentByEntityId<Hand>(player.GetComponent<HandAssociation>().HandEntityId).CardIds.Add(card.Id);
            return card;
        }

        /// <summary>
        /// Each call adds a one-effect group, so the first effect queued stays at the head until a
        /// play resolves it.
        /// </summary>
        private T Queue<T>(int playerId) where T : Effect, new()
        {
            var effect = new T { PlayerId = playerId };
            Effects.AddGroup(effect);
            return effect;
        }

        /// <summary>
        /// Binds the service before resolving it, then runs the play synchronously and returns the
        /// failure code, which is DidNotFail on success.
        /// </summary>
        private ServiceFailure Send<TService>(Play play) where TService : Service
        {
            Binder.Bind<TService>().ToSingleton();
            return new SynchronousServiceRunner(Binder.GetInstance<TService>()).ProcessPlay(play);
        }

        [Fact]
        public void MulliganTakesOnlyOpeningCardsOfPlayersStillChoosing()
        {
            Entity opening = DrawOpeningCard(Zombies);
            Entity kept = DrawOpeningCard(Zombies);
            // Removing InitialDraw makes this card an ordinary hand card, which the mulligan
            // service is expected to refuse.
            kept.RemoveComponent<InitialDraw>();
            // The mulligan phase belongs to both players at once, so it names no single player.
            Queue<MulliganPhaseBlockingEffect>(Entity.INVALID_ID);

            Assert.Equal(ServiceFailure.MustOnlyMulliganInitialCards,
                Send<LocalMulliganService>(new Play { Type = PlayType.Mulligan, PlayerId = Zombies.Id, CardId = kept.Id }));
            // Plants still holds Mulligan, but the card is not theirs, and the service is expected
            // to answer WrongPlayer.
            Assert.Equal(ServiceFailure.WrongPlayer,
                Send<LocalMulliganService>(new Play { Type = PlayType.Mulligan, PlayerId = Plants.Id, CardId = opening.Id }));
            Assert.Equal(ServiceFailure.DidNotFail,
                Send<LocalMulliganService>(new Play { Type = PlayType.Mulligan, PlayerId = Zombies.Id, CardId = opening.Id }));

            // Ending the mulligan takes the Mulligan marker off Zombies, so their next mulligan
            // play is refused as the wrong player even though the card is still an opening card.
            Send<LocalEndMulliganService>(new Play { Type = PlayType.EndMulligan, PlayerId = Zombies.Id });
            Assert.Equal(ServiceFailure.WrongPlayer,
                Send<LocalMulliganService>(new Play { Type = PlayType.Mulligan, PlayerId = Zombies.Id, CardId = opening.Id }));
        }

        [Fact]
        public void MulliganPhaseEndsWhenTheLastPlayerKeepsTheHand()
        {
            Entity zombieCard = DrawOpeningCard(Zombies);
            Queue<MulliganPhaseBlockingEffect>(Entity.INVALID_ID);
            var firstTurn = Queue<MainPhaseBlockingEffect>(Zombies.Id);

            // After Zombies end, the phase stays at the head because Plants still holds Mulligan;
            // Zombies lose the marker and their opening card loses InitialDraw.
            Assert.Equal(ServiceFailure.DidNotFail, Send<LocalEndMulliganService>(new Play { Type = PlayType.EndMulligan, PlayerId = Zombies.Id }));
            Assert.IsType<MulliganPhaseBlockingEffect>(Effects.Peek());
            Assert.False(Zombies.HasComponent<Mulligan>());
            Assert.False(zombieCard.HasComponent<InitialDraw>());

            // Plants were the last player still choosing, so the phase is removed and the queued
            // first main phase comes to the head; a further end then gets NotMulliganPhase.
            Assert.Equal(ServiceFailure.DidNotFail, Send<LocalEndMulliganService>(new Play { Type = PlayType.EndMulligan, PlayerId = Plants.Id }));
            Assert.Same(firstTurn, Effects.Peek());
            Assert.Equal(ServiceFailure.NotMulliganPhase, Send<LocalEndMulliganService>(new Play { Type = PlayType.EndMulligan, PlayerId = Plants.Id }));
        }

        [Fact]
        public void OnlyThePlayerWhosePhaseItIsEndsIt()
        {
            // Queue order is the Zombies main phase, then the Plants main phase, then the Zombies
            // surprise phase.
            Queue<MainPhaseBlockingEffect>(Zombies.Id);
            var plantsPhase = Queue<MainPhaseBlockingEffect>(Plants.Id);
            var surprise = Queue<SurprisePhaseBlockingEffect>(Zombies.Id);

            // Plants try to end while the Zombies phase is at the head, which gives WrongPlayer;
            // Zombies sending a surprise-phase end during their main phase gives
            // WrongBlockingEffect.
            Assert.Equal(ServiceFailure.WrongPlayer, Send<LocalEndTurnService>(new Play { Type = PlayType.EndMainPhase, PlayerId = Plants.Id }));
            Assert.Equal(ServiceFailure.WrongBlockingEffect, Send<LocalEndTurnService>(new Play { Type = PlayType.EndSurprisePhase, PlayerId = Zombies.Id }));
            // Each accepted end removes the head, so the next queued phase becomes the one waited
            // on.
            Assert.Equal(ServiceFailure.DidNotFail, Send<LocalEndTurnService>(new Play { Type = PlayType.EndMainPhase, PlayerId = Zombies.Id }));
            Assert.Same(plantsPhase, Effects.Peek());
            Assert.Equal(ServiceFailure.DidNotFail, Send<LocalEndTurnService>(new Play { Type = PlayType.EndMainPhase, PlayerId = Plants.Id }));
            Assert.Same(surprise, Effects.Peek());
        }

        [Fact]
        public void NoPlayAnswersALostGame()
        {
            // With a LoseEffect at the head, both end-turn services answer GameAlreadyOver, even
            // for the player who did not lose.
            Queue<LoseEffect>(Plants.Id);

            Assert.Equal(ServiceFailure.GameAlreadyOver, Send<LocalEndTurnService>(new Play { Type = PlayType.EndMainPhase, PlayerId = Zombies.Id }));
            Assert.Equal(ServiceFailure.GameAlreadyOver, Send<LocalForceEndTurnService>(new Play { Type = PlayType.ForceEndTurn, PlayerId = Zombies.Id }));
        }
    }
}
