/*
 * Wraps the component given to Initialize. It fetches a user resources diff with a completion
 * flag, reads campaign-wide and per-user resource values by id, lists active campaign ids, and
 * sends a user update.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Swrve
{
    public interface IHeroesSwrveClient
    {
        void Initialize( IHeroesSwrveComponent heroesSwrveComponent );
        void GetUserResourcesDiffAsync( Action<bool> onCompletion );
        string GetAssignedValueForAllCampaignResources( string resourceId );
        string GetUsersResourceValue( string resourceId );
        IEnumerable<string> GetActiveCampaignIDs();
        void UserUpdate();
    }
}
