using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    /// <summary>
    /// Asks the end-mulligan service to end the mulligan for the injected player. The command
    /// retains itself so it stays alive until the service answers. On success it dispatches
    /// GameStateUpdatedSignal; on failure it does nothing further. In both cases it unsubscribes
    /// and releases.
    /// </summary>
    public class EndMulliganCommand : HeroesCommand
    {
        [Inject]
        public EndMulliganService EndMulliganService { private get; set; }
        [Inject]
        public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }
        [Inject]
        public int PlayerIdToMulligan { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }

        public override void Execute()
        {
            Retain();
            // Handlers are attached before Process is called, so a callback raised during Process
            // is still caught.
            EndMulliganService.OnSuccess += HandleServiceSuccess;
            EndMulliganService.OnFailure += HandleServiceFailure;
            EndMulligan();
        }

        private void EndMulligan()
        {
            // The Play comes from the InstanceManager pool and is handed back right after Process
            // returns.
            var play = Instances.Acquire<Play>(true);
            play.Type = PlayType.EndMulligan;
            play.PlayerId = PlayerIdToMulligan;
            EndMulliganService.Process(play);
            Instances.Return(play);
        }

        private void HandleServiceFailure(ServiceFailure serviceFailure)
        {
            // Unsubscribing before Release keeps this command from reacting to later results from
            // the same service instance.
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
            EndMulliganService.OnSuccess -= HandleServiceSuccess;
            EndMulliganService.OnFailure -= HandleServiceFailure;
        }
    }
}
