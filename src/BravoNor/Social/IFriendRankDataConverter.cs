/*
 * Parses a JSON string into a list of friend rank data.
 */
using System.Collections.Generic;

namespace BravoNor.Social
{
    public interface IFriendRankDataConverter
    {
        List<FriendRankData> Convert( string jsonData );
    }
}
