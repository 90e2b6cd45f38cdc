/*
 * Stores a count for each badge category and sums the counts for the store button.
 */
namespace BravoNor.Store
{
    public interface IStoreButtonViewBadgeCountAggregator
    {
        void SetCountOfCategory( StoreButtonViewBadgeCountCategory badgeCountCategory, int count );
        int GetTotalCount();
        /// <summary>
        /// A call with no arguments binds to the parameterless GetTotalCount, not to this overload
        /// with an empty array.
        /// </summary>
        int GetTotalCount( params StoreButtonViewBadgeCountCategory[] categories );
    }
}
