/*
 * Keeps one User in memory and mirrors every tag and date change onto a separate delta User
 * obtained from UserDeltaHolder. LoadUser gets the user from UserPersister, writes it back only if
 * UserMigrationUtil reports a migration, and caches it; AcceptUserFromServer and ResetCurrentUser
 * replace the cached user instead. Tag reads and writes throw UserServiceException until one of
 * these has run, and the date methods also need a cached user. Named dates and promo expirations
 * live in User.NamedDates, a two-level dictionary keyed first by the name of a conflict-resolution
 * logic and then by a date key, holding epoch seconds. Save writes the full user and then asks
 * UserDeltaHolder to save.
 */
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Identity
{
    public class LocalUserService : UserService
    {
        /// <summary>
        /// Null until LoadUser, AcceptUserFromServer or ResetCurrentUser assigns it; IsUserLoaded
        /// tests only this field.
        /// </summary>
        protected User LastLoadedUser;

        public LocalUserService() { }

        [Inject]
        public UserPersister UserPersister { private get; set; }

        [Inject]
        public UserDeltaHolder UserDeltaHolder { private get; set; }

        [Inject]
        public UserMigrationUtil UserMigrationUtil { private get; set; }

        /// <summary>
        /// MigrateVersion returning true means the user changed, so it is persisted before being
        /// cached; false skips the write.
        /// </summary>
        public void LoadUser()
        {
            var user = this.UserPersister.LoadOrCreate();
            if (this.UserMigrationUtil.MigrateVersion(user))
            {
                this.UserPersister.Write(user);
            }

            this.LastLoadedUser = user;
        }

        public bool IsUserLoaded()
        {
            return null != this.LastLoadedUser;
        }

        /// <summary>
        /// The same counter delta goes to both the full user and the delta user, so both see every
        /// increment.
        /// </summary>
        public void Tag(UserTag userTag, int counterDelta = 1)
        {
            if (!this.IsUserLoaded())
            {
                throw new UserServiceException("User has not been loaded");
            }

            Tag(this.LastLoadedUser, userTag, counterDelta);
            Tag(this.GetUserDelta(), userTag, counterDelta);
        }

        void Tag(User user, UserTag userTag, int counterDelta)
        {
            user.Tag(userTag, counterDelta);
        }

        /// <summary>
        /// Dynamic tags are addressed by the pair of tag type and free-form tag id, and are applied
        /// to both users the same way as fixed tags.
        /// </summary>
        public void Tag(DynamicTagType tagType, string tagId, int counterDelta = 1)
        {
            if (!this.IsUserLoaded())
            {
                throw new UserServiceException("User has not been loaded");
            }

            this.TagDynamic(this.LastLoadedUser, tagType, tagId, counterDelta);
            this.TagDynamic(this.GetUserDelta(), tagType, tagId, counterDelta);
        }

        void TagDynamic(User user, DynamicTagType tagType, string tagId, int counterDelta)
        {
            user.Tag(tagType, tagId, counterDelta);
        }

        /// <summary>
        /// Reads come only from the full user, never from the delta user.
        /// </summary>
        public int GetTagValue(UserTag userTag)
        {
            if (!this.IsUserLoaded())
            {
                throw new UserServiceException("User has not been loaded");
            }

            return this.LastLoadedUser.GetTagValue(userTag);
        }

        public int GetTagValue(DynamicTagType tagType, string tagId)
        {
            if (!this.IsUserLoaded())
            {
                throw new UserServiceException("User has not been loaded");
            }

            return this.LastLoadedUser.GetTagValue(tagType, tagId);
        }

        public bool TagDefined(UserTag userTag)
        {
            if (!this.IsUserLoaded())
            {
                throw new UserServiceException("User has not been loaded");
            }

            return this.LastLoadedUser.TagDefined(userTag);
        }

        /// <summary>
        /// Only the full user is cleared; the delta user keeps whatever it had.
        /// </summary>
        public void CheatClearTag(UserTag userTag)
        {
            if (!this.IsUserLoaded())
            {
                throw new UserServiceException("User has not been loaded");
            }

            this.LastLoadedUser.CheatClearTag(userTag);
        }


        /// <summary>
        /// The full user is written before the delta holder saves.
        /// </summary>
        public void Save()
        {
            if (null == this.UserPersister || null == this.LastLoadedUser)
            {
                throw new UserServiceException("Cannot save user before loading user.");
            }

            this.UserPersister.Write(this.LastLoadedUser);
            this.UserDeltaHolder.Save();
        }

        /// <summary>
        /// The server copy replaces the cached user as is, with no migration step, and the delta
        /// user is not touched.
        /// </summary>
        public void AcceptUserFromServer(User userFromServer)
        {
            this.LastLoadedUser = userFromServer;
            this.UserPersister.Write(userFromServer);
        }

        /// <summary>
        /// A new empty User replaces the cached one, and Save persists it and the delta holder at
        /// once.
        /// </summary>
        public void ResetCurrentUser()
        {
            this.LastLoadedUser = new User();
            this.Save();
        }

        User GetUserDelta()
        {
            return this.UserDeltaHolder.GetUserDelta();
        }

        /// <summary>
        /// The logic comes from UserDates.NamedDateResolutionMapping and the key is "ND-" plus the
        /// enum's integer value, so a named date with value 3 is stored under "ND-3".
        /// </summary>
        public void SetDate(NamedDates namedDate, DateTime dateTime)
        {
            var resolutionLogic = this.ResolutionLogicForNamedDate(namedDate);
            string dateKey = this.GetKeyForNamedDate(namedDate);
            this.SetDate(dateKey, dateTime, resolutionLogic);
        }

        /// <summary>
        /// The outer key is the logic's enum name, created with an empty inner dictionary on first
        /// use. When no value exists yet for dateKey, the new time is stored whatever the logic.
        /// </summary>
        private void SetDate(string dateKey, DateTime dateTime, DateConflictResolutionLogic resolutionLogic)
        {
            string logicKey = this.KeyForResolutionLogic(resolutionLogic);
            if (!this.KeyExistsForDateResolution(logicKey))
            {
                this.LastLoadedUser.NamedDates.Add(logicKey, new Dictionary<string, long>());
            }

            long currentTimeInSeconds;
            bool logicAlreadyContainsKey = this.LastLoadedUser.NamedDates[logicKey].TryGetValue(dateKey, out currentTimeInSeconds);

            long newTimeInSeconds = dateTime.ToEpochTimeSecondsInt64();
            // With HighestValueInUtcTimestampFormat, storing 100 and then 90 keeps 100. An equal value never replaces
            // the stored one, so it is not sent to the delta again.
            if (logicAlreadyContainsKey && !this.DoesNewTimeReplaceOldTime(newTimeInSeconds, currentTimeInSeconds, resolutionLogic))
            {
                return;
            }

            // The delta user is only updated when the full user's value changed or was absent.
            this.LastLoadedUser.NamedDates[logicKey][dateKey] = newTimeInSeconds;
            this.SetDateOnUserDelta(dateKey, logicKey, newTimeInSeconds);
        }

        /// <summary>
        /// The delta user gets the same two-level layout and is overwritten without comparison,
        /// because the comparison has already been made against the full user.
        /// </summary>
        private void SetDateOnUserDelta(string dateKey, string resolutionLogic, long timestampInSeconds)
        {
            var userDelta = this.GetUserDelta();
            if (!userDelta.NamedDates.ContainsKey(resolutionLogic))
            {
                userDelta.NamedDates.Add(resolutionLogic, new Dictionary<string, long>());
            }

            userDelta.NamedDates[resolutionLogic][dateKey] = timestampInSeconds;
        }

        /// <summary>
        /// With LowestValueInUtcTimestampFormat, stored 100 and new 90 gives true, so 90 replaces
        /// it. Any other logic value returns false, so a date stored under it can never be changed.
        /// </summary>
        private bool DoesNewTimeReplaceOldTime(long newTimeInSeconds, long oldTimeInSeconds, DateConflictResolutionLogic resolutionLogic)
        {
            switch (resolutionLogic)
            {
                case (DateConflictResolutionLogic.HighestValueInUtcTimestampFormat):
                    return newTimeInSeconds > oldTimeInSeconds;
                case (DateConflictResolutionLogic.LowestValueInUtcTimestampFormat):
                    return newTimeInSeconds < oldTimeInSeconds;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Yields the same key as the enum overload does for the named date's mapped logic.
        /// </summary>
        private string KeyForResolutionLogic(NamedDates namedDate)
        {
            return this.ResolutionLogicForNamedDate(namedDate).ToString();
        }

		private string KeyForResolutionLogic(DateConflictResolutionLogic resolutionLogic)
		{
			return resolutionLogic.ToString();
		}

        private DateConflictResolutionLogic ResolutionLogicForNamedDate(NamedDates namedDate)
        {
			return UserDates.NamedDateResolutionMapping[namedDate];
        }

        /// <summary>
        /// The "ND-" prefix keeps named-date keys apart from "PE-" promo keys in the same inner
        /// dictionaries.
        /// </summary>
        private string GetKeyForNamedDate(NamedDates namedDate)
        {
            return string.Format("ND-{0}", (int)namedDate);
        }

        /// <summary>
        /// Promo "abc" becomes "PE-abc".
        /// </summary>
        private string GetKeyForPromoExpiration(string promoId)
        {
            return string.Format("PE-{0}", promoId);
        }

        public DateTime? GetDate(NamedDates namedDate)
        {
            DateConflictResolutionLogic resolutionLogic = this.ResolutionLogicForNamedDate(namedDate);
            string dateKey = this.GetKeyForNamedDate(namedDate);
            return this.GetDate(dateKey, resolutionLogic);
        }

        /// <summary>
        /// Returns null when either the logic bucket or the date key is missing; otherwise the
        /// stored seconds are turned back into a DateTime by DateTimeUtils.
        /// </summary>
        private DateTime? GetDate(string dateKey, DateConflictResolutionLogic resolutionLogic)
        {
            string logicKey = this.KeyForResolutionLogic(resolutionLogic);

            if (!this.KeyExistsForDateResolution(logicKey))
            {
                return null;
            }

            if (!this.LastLoadedUser.NamedDates[logicKey].ContainsKey(dateKey))
            {
                return null;
            }

            var timeInSeconds = this.LastLoadedUser.NamedDates[logicKey][dateKey];
            return DateTimeUtils.UnixTimestampInSecondsToDateTime(timeInSeconds);
        }

        private bool KeyExistsForDateResolution(string resolutionKey)
        {
            return this.LastLoadedUser.NamedDates.ContainsKey(resolutionKey);
        }

        /// <summary>
        /// The lookup must use the same logic as SetPromoExpiration, since the logic name selects
        /// the outer dictionary.
        /// </summary>
        public DateTime? GetPromoExpiration(string promoId)
        {
            return this.GetDate(this.GetKeyForPromoExpiration(promoId), DateConflictResolutionLogic.HighestValueInUtcTimestampFormat);
        }

        /// <summary>
        /// Under HighestValueInUtcTimestampFormat a later expiration replaces an earlier one, while
        /// an earlier or equal one is ignored.
        /// </summary>
        public void SetPromoExpiration(string promoId, DateTime expiration)
        {
            var dateKey = this.GetKeyForPromoExpiration(promoId);
            this.SetDate(dateKey, expiration, DateConflictResolutionLogic.HighestValueInUtcTimestampFormat);
        }
    }
}
