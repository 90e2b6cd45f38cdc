/*
 * Sends one mulligan play for the local player and the injected card to MulliganService, then
 * waits for the reply. The command is retained until the service reports success or failure; it
 * then detaches its handlers and releases itself. MulliganTracker counts the request as
 * outstanding before it is sent. A failure takes that count back, while success leaves the count
 * as is and dispatches GameStateUpdatedSignal.
 */
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public class MulliganCardCommand : HeroesCommand
    {
        [Inject]
        public int CardId { private get; set; }

        [Inject]
        public MulliganService MulliganService { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }

        [Inject]
        public MulliganTracker MulliganTracker { private get; set; }

        public override void Execute()
        {
            Retain();

            // Handlers are attached before Process is called, so a reply raised during Process is
            // still caught.
            MulliganService.OnSuccess += HandleServiceSuccess;
            MulliganService.OnFailure += HandleServiceFailure;
            MulliganCard();
        }

        private void MulliganCard()
        {
            var newPlay = new Play()
            {
                Type = PlayType.Mulligan,
                CardId = CardId,
                PlayerId = GameModel.LocalPlayerId
            };

            MulliganTracker.IncrementMulliganCount();
            MulliganService.Process(newPlay);
        }

        private void HandleServiceFailure(ServiceFailure serviceFailure)
        {
            MulliganTracker.DecrementMulliganCount();
            RemoveServiceHandlers();
            Release();
        }

        private void HandleServiceSuccess()
        {
            RemoveServiceHandlers();
            GameStateUpdatedSignal.Dispatch();
            Release();
        }

        private void RemoveServiceHandlers()
        {
            MulliganService.OnSuccess -= HandleServiceSuccess;
            MulliganService.OnFailure -= HandleServiceFailure;
        }
    }
}
