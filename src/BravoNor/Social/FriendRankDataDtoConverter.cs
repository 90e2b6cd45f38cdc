/*
 * Serializes a list of persona ids into the JSON request body for the friend rank lookup. The
 * logger is passed in on each call, and any serialization exception is logged and returned as
 * null.
 */
using System.Collections.Generic;
using System;
using FastJsonSerializer;
using BravoNor.Engine;

namespace BravoNor.Social
{
    public class FriendRankDataDtoConverter : IFriendRankDataDtoConverter
    {
        public string ConvertToDataDto(ChannelLogger logger, List<string> personaIds)
        {
            try
            {
                var friendRankDataDto = new FriendRankDataDto
                {
                    PersonaIds = personaIds,
                };

                return FastJsonSerializer.FastJsonSerializer.Serialize(friendRankDataDto);
            }
            catch (Exception e)
            {
                logger.LogError("SOCIAL", string.Format("Unable to deserialize response: {0}", e));
            }

            return null;
        }
    }
}
