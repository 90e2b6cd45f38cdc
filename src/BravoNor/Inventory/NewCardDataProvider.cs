/*
 * Tracks new-card records by location string and card id. Records are added or decremented by a
 * number of copies, read per location or per card, counted, cleared, and written out by
 * PersistChanges.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public interface NewCardDataProvider
    {
        NewCardData GetNewCardInfo( string location, int cardId );
        /// <summary>
        /// The two flags decide whether brand-new cards and cards that are not brand new are
        /// included in the count.
        /// </summary>
        int GetNewCardCountInLocation( string location, bool includeBrandNew, bool includeNotBrandNewCards );
        Dictionary<int, NewCardData> GetAllNewCardDataForLocation( string location );
        void AddNewCardRecord(int cardId, bool isBrandNew, int copies );
        void DecrementNewCardRecord( int cardId, int copies );
        void ClearNewCardRecord( string location, int cardId );
        List<string> GetAllLocationsWithNewCardData();
        void PersistChanges();
        void ClearAll();
        void ClearLocation(string location);
    }
}
