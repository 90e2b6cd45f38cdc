/*
 * Requests store content ahead of time only when the store tutorial still has to be shown;
 * otherwise it does nothing.
 */
using BravoNor.Application;
using BravoNor.GameOver;

namespace BravoNor.Store
{
    public class PreloadStoreDataForTutorialCommand : TimedCommand
    {
        [Inject]
        public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }

        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }

        protected override void OnExecute()
        {
            if (StoreTutorialModel.NeedsToSeeStoreTutorial())
            {
                RequestStoreContentSignal.Dispatch();
            }
        }
    }
}
