/*
 * Builds a DTO string from a list of persona ids, with a logger supplied.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Social
{
    public interface IFriendRankDataDtoConverter
    {
        string ConvertToDataDto( ChannelLogger logger, List<string> personaIds );
    }
}
