/*
 * Plays error sounds for a failed card play, using the failure reasons stored in FailReasonModel
 * and the injected card entity id. Each matching reason adds its own sound, and the generic
 * cannot-play sound always follows. For example, reasons {InvalidLane} dispatch the bad-lane
 * sound, then the generic one.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class PlayCardErrorSoundCommand : HeroesCommand
    {
        [Inject]
        public int CardEntityId { private get; set; }

        [Inject]
        public FailReasonModel FailReasonModel { private get; set; }

        [Inject]
        public GenericSoundSignal SoundSignal { private get; set; }

        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        public override void Execute()
        {
            var reasons = FailReasonModel.FailureReasons;

            // The missing-plays sound is used only for burst cards; other cards with that reason
            // get only the generic sound.
            if (reasons.Contains(ServiceFailure.MissingPlays) && CardTypeUtils.IsBurstCard(CardEntityId))
            {
                SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Error_InvalidTarget"));
            }

            if (reasons.Contains(ServiceFailure.InvalidDependencies))
            {
                SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Error_NotEnoughResource"));
            }

            if (reasons.Contains(ServiceFailure.InvalidLane))
            {
                SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Error_BadLane"));
            }

            // Always play the generic failure sound.
            SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Error_CantPlay"));
        }
    }
}
