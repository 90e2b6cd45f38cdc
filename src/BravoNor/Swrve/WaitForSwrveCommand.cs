using BravoNor.Application;
using BravoNor.LocalDataStore;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Holds the boot chain until the user's campaigns are fetched. The first fetch that works is
    /// remembered in local data.
    /// </summary>
    public class WaitForSwrveCommand : TimedCommand
    {
        [Inject]
        public UpdateSwrveCampaignsSignal UpdateSwrveCampaignsSignal { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        protected override void OnExecute()
        {
            Retain();
            UpdateSwrveCampaignsSignal.Dispatch(HandleCampaignsUpdated);
        }

        private void HandleCampaignsUpdated(bool success)
        {
            if (success && !LocalDataProvider.GetLocalData().SwrveHasEverBeenFullyInitialized)
            {
                LocalDataProvider.GetLocalData().SwrveHasEverBeenFullyInitialized = true;
                LocalDataProvider.PersistLocalData();
            }
            Release();
        }
    }
}
