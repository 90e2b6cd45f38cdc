/*
 * Fetch state of PvP rewards: none, fetching, updated or error.
 */
namespace BravoNor.PVP
{
    public enum PvpRewardsState
    {
        None,
        FetchingData,
        Updated,
        Error
    }
}
