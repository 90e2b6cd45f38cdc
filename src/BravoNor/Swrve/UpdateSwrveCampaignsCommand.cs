/*
 * Runs when UpdateSwrveCampaignsSignal is dispatched; the injected Action<bool> is the callback
 * passed with that signal.
 */
using System;
using BravoNor.Application;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Fetches the user's resources, then records the active campaigns before reporting back.
    /// </summary>
    public class UpdateSwrveCampaignsCommand : HeroesCommand
    {
        [Inject]
        public Action<bool> OnCompletion { private get; set; }

        [Inject]
        public IHeroesSwrveClient HeroesSwrveClient { private get; set; }

        [Inject]
        public SwrveCampaignGroupHolder SwrveCampaignGroupHolder { private get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive until the asynchronous fetch calls back, and Release
            // in HandleResourcesFetched ends it.
            Retain();
            HeroesSwrveClient.GetUserResourcesDiffAsync(HandleResourcesFetched);
        }

        private void HandleResourcesFetched(bool success)
        {
            if (success)
            {
                // After a failed fetch, the holder keeps the groups it had before.
                SwrveCampaignGroupHolder.SetGroups(HeroesSwrveClient.GetActiveCampaignIDs());
            }
            OnCompletion(success);
            Release();
        }
    }
}
