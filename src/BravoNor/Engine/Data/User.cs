/*
 * Per-user store of integer tag counters keyed by formatted strings, plus a nested map of named
 * dates. Fixed tags build keys from the UserTag's unsigned numeric value, and dynamic tags from a
 * per-type format and a caller id; both kinds share TagCounters, and their prefixes keep them
 * apart. Tag adds a delta, treating a missing key as 0, and GetTagValue also reads 0 for a missing
 * key, so TagDefined is what tells an absent tag from a zero one.
 */
using System;
using System.Collections.Generic;
using FullSerializer;

namespace BravoNor.Engine.Data
{
    public class User
    {
        /// <summary>
        /// fsIgnore keeps FullSerializer from writing or reading these fields, so they are not part
        /// of the serialized user.
        /// </summary>
        [fsIgnore] public string LegacyProperty_Id;
        [fsIgnore] public DateTime LegacyProperty_InstallDateTime;
        
        private const string TAG_COUNTER_FORMAT = "TC-{0}";
        private const string HERO_GAMES_PLAYED_FORMAT = "HG-{0}";
        private const string FUQ_PRORGRESS_FORMAT = "FQP-{0}";
        private const string FUQ_COMPLETION_FORMAT = "FQC-{0}";
        private const string PVE_PROGRESS_WINS_FORMAT = "PW-{0}";
        private const string PVE_PROGRESS_LOSSES_FORMAT = "PL-{0}";
        private const string LINEAR_QUEST_COMPLETION_FORMAT = "LQ-{0}";
        private const string ZOMBIE_HQ_TRANSITION_SECONDS_FORMAT = "ZHT-{0}";
        private const string TOTAL_HERO_USAGES_FORMAT = "Tot{0}Used";

        [fsIgnore] public string BatchIdentifier;
        
        /// <summary>
        /// Serialized, having no fsIgnore; keys look like "TC-5" for a UserTag whose value is 5, or
        /// "HG-abc" for a hero-games tag with id abc.
        /// </summary>
        public readonly Dictionary<string, int> TagCounters = new Dictionary<string, int>();
        public Dictionary<string, Dictionary<string, long>> NamedDates =
            new Dictionary<string, Dictionary<string, long>>();

        public bool NeedsSync()
        {
            // Counts keys, not values, so a tag set to zero by CheatClearTag still makes this
            // true.
            return TagCounters.Count > 0;
        }

        public int GetTagCount()
        {
            return TagCounters.Count;
        }
        
        public void CheatClearTag(UserTag userTag)
        {
            // Writes 0 rather than removing the key, so TagDefined stays true afterwards.
            TagCounters[KeyForUserTag(userTag)] = 0;
        }
        
        private static string KeyForUserTag(UserTag userTag)
        {
            // The uint cast formats the tag by number, not by name, so renaming a UserTag member
            // keeps its key.
            return string.Format(TAG_COUNTER_FORMAT, (uint) userTag);
        }
        
        public bool TagDefined(UserTag userTag)
        {
            return TagCounters.ContainsKey(KeyForUserTag(userTag));
        }
        
        public void Tag(UserTag userTag, int counterDelta)
        {
            int contribution;
            string tag = KeyForUserTag(userTag);
            // A missing key leaves contribution at 0, so Tag(t, 3) followed by Tag(t, -1) stores 3
            // and then 2.
            TagCounters.TryGetValue(tag, out contribution);
            TagCounters[tag] = contribution + counterDelta;
        }

        public int GetTagValue(UserTag userTag)
        {
            int contribution;
            TagCounters.TryGetValue(KeyForUserTag(userTag), out contribution);
            return contribution;
        }
        
        public bool IsTagDefined(DynamicTagType tagType, string tagId)
        {
            string tag = CreateDynamicTag(tagType, tagId);
            return TagCounters.ContainsKey(tag);
        }
        
        public void Tag(DynamicTagType tagType, string tagId, int counterDelta)
        {
            int contribution;
            string tag = CreateDynamicTag(tagType, tagId);
            TagCounters.TryGetValue(tag, out contribution);
            TagCounters[tag] = contribution + counterDelta;
        }

        public int GetTagValue(DynamicTagType tagType, string tagId)
        {
            int contribution;
            string tag = CreateDynamicTag(tagType, tagId);
            TagCounters.TryGetValue(tag, out contribution);
            return contribution;
        }

        private string CreateDynamicTag(DynamicTagType tagType, string tagId)
        {
            string format;
            // Each dynamic type has its own prefix format; TotalHeroUsages instead wraps the id,
            // so id abc gives "TotabcUsed".
            switch (tagType)
            {
                case DynamicTagType.HeroGamesPlayed:
                    format = HERO_GAMES_PLAYED_FORMAT; 
                    break;
                case DynamicTagType.FeatureUnlockProgress:
                    format = FUQ_PRORGRESS_FORMAT;
                    break;
                case DynamicTagType.FeatureUnlockCompletion:
                    format = FUQ_COMPLETION_FORMAT;
                    break;
                case DynamicTagType.PveProgressWins:
                    format = PVE_PROGRESS_WINS_FORMAT;
                    break;
                case DynamicTagType.PveProgressLosses:
                    format = PVE_PROGRESS_LOSSES_FORMAT;
                    break;
                case DynamicTagType.LinearQuestCompletions:
                    format = LINEAR_QUEST_COMPLETION_FORMAT;
                    break;
                case DynamicTagType.TotalHeroUsages:
                    format = TOTAL_HERO_USAGES_FORMAT;
                    break;
                case DynamicTagType.ZombieHqTransitionSeconds:
                    format = ZOMBIE_HQ_TRANSITION_SECONDS_FORMAT;
                    break;
                default:
                    // Any type not listed here throws, so a new DynamicTagType value without a
                    // case makes every tag call for it fail.
                    throw new ArgumentOutOfRangeException();
            }
            // tagId is inserted as given, and the dictionary compares keys case-sensitively, so
            // ids differing only in case give separate counters.
            return string.Format(format, tagId);
        }
    }
}
