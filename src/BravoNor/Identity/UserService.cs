/*
 * Stores user state: counted tags, both fixed tags and dynamic tags keyed by type and id, along
 * with named dates and promo expirations. It also loads, saves and resets the user and accepts a
 * user from the server.
 */
using System;
using BravoNor.Core.Data;
using BravoNor.Engine.Data;

namespace BravoNor.Identity
{
	public interface UserService
	{
        void LoadUser();
        bool IsUserLoaded();
        /// <summary>
        /// Both Tag overloads pass a counterDelta of 1 when the caller leaves it out.
        /// </summary>
        void Tag(UserTag userTag, int counterDelta = 1);
        void Tag(DynamicTagType tagType, string tagId, int counterDelta = 1);
        int GetTagValue(UserTag userTag);
        int GetTagValue(DynamicTagType tagType, string tagId);
        bool TagDefined(UserTag userTag);
        void SetDate(NamedDates namedDate, DateTime dateTime);
        /// <summary>
        /// The nullable DateTime return lets an unset date come back as null.
        /// </summary>
        DateTime? GetDate(NamedDates namedDate);
        void SetPromoExpiration(string promoId, DateTime expiration);
        DateTime? GetPromoExpiration(string promoId);
        void CheatClearTag(UserTag userTag);
        void Save();
        void ResetCurrentUser();
        void AcceptUserFromServer(User userFromServer);
    }
}
