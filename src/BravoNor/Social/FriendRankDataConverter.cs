/*
 * Turns a JSON response body into a list of friend rank records. It returns null both for an empty
 * body and for a body that fails to deserialize, so callers need only one null check.
 */
using System;
using System.Collections.Generic;
using FastJsonSerializer;
using BravoNor.Engine;

namespace BravoNor.Social
{
    public class FriendRankDataConverter : IFriendRankDataConverter
    {
        [Inject]
        public ChannelLogger Logger { private get; set; }

        public List<FriendRankData> Convert(string jsonData)
        {
            if (string.IsNullOrEmpty(jsonData))
            {
                return null;
            }

            try
            {
                return FastJsonDeserializer.DeserializeList<FriendRankData>(jsonData, null, null);
            }
            catch (Exception e)
            {
                Logger.LogError("SOCIAL", string.Format("Unable to deserialize response: {0}", e));
            }

            return null;
        }
    }
}
