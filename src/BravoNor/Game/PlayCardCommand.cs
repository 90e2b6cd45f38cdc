/*
 * Handles a card play from a gesture. If the gesture has a target, it marks the gesture handled,
 * builds a PlayCard Play from the gesture and the local player, and sends it to PlayCardService.
 * The command retains itself until the service reports back. Success dispatches a game-state
 * update; failure records the reason and signals the card's return and the error feedback. Both
 * outcomes detach the service handlers before releasing.
 */
using System;
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public class PlayCardCommand : HeroesCommand
    {
        [Inject]
        public EntityGestureData EntityGestureData { private get; set; }

        [Inject]    
        public PlayCardService PlayCardService { private get; set; }

        [Inject]
        public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }

        [Inject]
        public ReturnCardToCurrentLocationSignal ReturnCardToHandSignal { private get; set; }

        [Inject]
        public FailedToPlayCardSignal FailedToPlayCardSignal { private get; set; }

        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public PlayCardErrorSoundSignal PlayCardErrorSoundSignal { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public FailReasonModel FailReasonModel { private get; set; }

        public override void Execute()
        {
            // A target of -1 means there is no drop target, so the command ends without marking
            // the gesture handled or contacting the service.
            if (EntityGestureData.TargetEntity == -1)
            {
                return;
            }
            EntityGestureData.Handled = true;

            // Retain keeps the command alive past Execute until Release is called in one of the
            // service handlers.
            Retain();

            // Handlers are attached before Process, so a result reported during Process is still
            // caught.
            PlayCardService.OnSuccess += HandleServiceSuccess;
            PlayCardService.OnFailure += HandleServiceFailure;
            PlayCard();
        }

        private void PlayCard()
        {
            Play play = Instances.Acquire<Play>(true);
            play.Type = PlayType.PlayCard;
            play.CardId = EntityGestureData.SourceEntity;
            play.PlayerId = GameModel.LocalPlayerId;
            play.Targets.Add(EntityGestureData.TargetEntity);
            play.OrderInTargetLocation = EntityGestureData.OrderInTargetLocation;
            PlayCardService.Process(play);
            // The pooled Play goes back to the pool as soon as Process returns.
            Instances.Return(play);
        }

        private void HandleServiceFailure(ServiceFailure serviceFailure)
        {
            int sourceEntity = EntityGestureData.SourceEntity;

            // Detaching first keeps this command from answering later results from the service.
            RemovePlayCardServiceHandlers();
            // The views that answer the failure signals read why the play failed from the model.
            FailReasonModel.FailureReasons.Clear();
            FailReasonModel.FailureReasons.Add(serviceFailure);
            ReturnCardToHandSignal.Dispatch(sourceEntity);
            FailedToPlayCardSignal.Dispatch(sourceEntity);
            PlayCardErrorSoundSignal.Dispatch(sourceEntity);
            Release();
        }

        private void HandleServiceSuccess()
        {
            RemovePlayCardServiceHandlers();

            GameStateUpdatedSignal.Dispatch();

            Release();
        }

        private void RemovePlayCardServiceHandlers()
        {
            PlayCardService.OnSuccess -= HandleServiceSuccess;
            PlayCardService.OnFailure -= HandleServiceFailure;
        }
    }
    /// <summary>
    /// Carries the entity id of the card whose play failed.
    /// </summary>
    public class FailedToPlayCardSignal : strange.extensions.signal.impl.Signal<int>
    {
    }
}
