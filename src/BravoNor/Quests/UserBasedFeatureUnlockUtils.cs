/*
 * Decides which feature unlock quests a user is offered and whether features have been unlocked.
 * Quest settings come from ConfigureFeatureUnlockProgression; until it is called, lookups return
 * 0, empty lists or empty strings. Completion is stored as per-quest user tags through
 * UserService. RecordFeatureUnlocked writes 1 and IsFeatureUnlockQuestCompleted treats any
 * positive value as done, so the same tags drive availability, Zombie HQ and hero choice checks.
 * Games played come from ProgressionUtility.
 */
using System.Collections.Generic;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Progression;
using BravoNor.Utilities;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace BravoNor.Quests
{
    public class UserBasedFeatureUnlockUtils : FeatureUnlockUtils
    {
        public const string F_UNLOCK_ZOMBIE_HQ = "F_UnlockZombieHQ";
        public const string F_UNLOCK_MULLIGAN = "F_UnlockMulligan";

        [Inject] public ProgressionUtility ProgressionUtility { private get; set; }
        [Inject] public UserService UserService { private get; set; }

        /// <summary>
        /// Set only through ConfigureFeatureUnlockProgression; null means no settings have been
        /// supplied.
        /// </summary>
        private FeatureUnlockQuestProgression FeatureUnlockQuestProgression { get; set; }

        public void ConfigureFeatureUnlockProgression(FeatureUnlockQuestProgression featureUnlockProgression)
        {
            FeatureUnlockQuestProgression = featureUnlockProgression;
        }

        public virtual int GetGamesPlayedToShowForQuest(string questId)
        {
            int gamesPlayedToShow = 0;
            if (FeatureUnlockQuestProgression == null)
            {
                return gamesPlayedToShow;
            }

            // No break: if several entries share the quest id, the last one's threshold wins; 0
            // when none match.
            foreach (var featureUnlockMapping in FeatureUnlockQuestProgression.Quests)
            {
                if (featureUnlockMapping.QuestId == questId)
                {
                    gamesPlayedToShow = featureUnlockMapping.GamesPlayedToShow;
                }
            }

            return gamesPlayedToShow;
        }

        public virtual List<string> GetFeatureUnlockAvailableQuests()
        {
            var quests = new List<string>();
            // Without settings or a progression utility there is nothing to evaluate, so the list
            // is empty.
            if (FeatureUnlockQuestProgression == null || ProgressionUtility == null)
            {
                return quests;
            }

            if (FeatureUnlockQuestProgression.QuestsEnabled)
            {
                var gamesPlayedSoFar = ProgressionUtility.GetCompletedGameCount();
                // Walks entries in list order and stops once MaxActiveQuests ids have been
                // collected, so earlier entries take the slots. Example: MaxActiveQuests 1, 4
                // games played, entries A (threshold 0, completed), B (threshold 3), C (threshold
                // 2): A is skipped, B is added, and the loop ends before C.
                for (int index = 0; index < FeatureUnlockQuestProgression.Quests.Count
                                                                            && quests.Count < FeatureUnlockQuestProgression.MaxActiveQuests;
                     index++)
                {
                    var featureUnlockMapping = FeatureUnlockQuestProgression.Quests[index];

                    if (featureUnlockMapping.GamesPlayedToShow <= gamesPlayedSoFar
                        && !IsFeatureUnlockQuestCompleted(featureUnlockMapping.QuestId))
                    {
                        if (featureUnlockMapping.IsDependsOnPrevious)
                        {
                            // Reads the entry just before this one, so the first entry must not
                            // set IsDependsOnPrevious: index 0 would look up index -1 and throw.
                            var previousUnlockQuestMapping = FeatureUnlockQuestProgression.Quests[index - 1];

                            // The dependent quest is added only once its previous entry is
                            // completed.
                            if (IsFeatureUnlockQuestCompleted(previousUnlockQuestMapping.QuestId))
                            {
                                quests.Add(featureUnlockMapping.QuestId);
                            }
                        }
                        else
                        {
                            quests.Add(featureUnlockMapping.QuestId);
                        }
                    }
                }
            }

            return quests;
        }

        public virtual List<string> GetAllNotUnlockedFeatureUnlockQuests()
        {
            // Unlike the available list, this ignores games played, dependencies and
            // MaxActiveQuests: every entry not yet completed is returned in list order when quests
            // are enabled.
            var quests = new List<string>();
            if (FeatureUnlockQuestProgression == null || ProgressionUtility == null)
            {
                return quests;
            }

            if (FeatureUnlockQuestProgression.QuestsEnabled)
            {
                foreach (var featureUnlockMapping in FeatureUnlockQuestProgression.Quests)
                {
                    if (!IsFeatureUnlockQuestCompleted(featureUnlockMapping.QuestId))
                    {
                        quests.Add(featureUnlockMapping.QuestId);
                    }
                }
            }

            return quests;
        }

        public virtual bool IsFeatureUnlockQuestCompleted(string questId)
        {
            // Tag values above 0 count as completed; 0 or negative count as not completed.
            return UserService.GetTagValue(DynamicTagType.FeatureUnlockCompletion, questId) > 0;
        }

        public virtual void GetToastMessageAndImage(string questId, out string toastMessage, out string toastImageName)
        {
            toastMessage = string.Empty;
            toastImageName = string.Empty;

            if (FeatureUnlockQuestProgression == null)
            {
                return;
            }

            // Stops at the first entry with a matching id; both outputs stay empty strings when
            // none match.
            foreach (var featureUnlockMapping in FeatureUnlockQuestProgression.Quests)
            {
                if (featureUnlockMapping.QuestId == questId)
                {
                    toastMessage = featureUnlockMapping.ToastMessage;
                    toastImageName = featureUnlockMapping.ToastImageName;

                    break;
                }
            }
        }

        public virtual int GetQuestFunnelNumber(string questId)
        {
            int funnelNumber = 0;
            if (FeatureUnlockQuestProgression == null)
            {
                return funnelNumber;
            }

            // The first matching entry's funnel number is returned; 0 when there is none or no
            // settings are configured.
            foreach (var featureUnlockMapping in FeatureUnlockQuestProgression.Quests)
            {
                if (featureUnlockMapping.QuestId == questId)
                {
                    funnelNumber = featureUnlockMapping.FunnelNumber;
                    break;
                }
            }

            return funnelNumber;
        }

        public virtual void RecordFeatureUnlocked(string questId)
        {
            UserService.Tag(DynamicTagType.FeatureUnlockCompletion, questId, 1);
        }

        public virtual bool IsPlantHqUnlocked()
        {
            return !CheckForTagNotPresent(UserTag.PlantHqUnlocked);
        }

        private bool CheckForTagNotPresent(UserTag tag)
        {
            // A tag counts as present at 1 or more, so 0 and negative values both read as absent.
            return UserService.GetTagValue(tag) < 1;
        }

        public virtual bool ShouldShowZombieHqUnlockSequence()
        {
            // True once the Zombie HQ unlock quest is completed, and until the sequence-played tag
            // is set.
            return (IsZombieHqUnlocked() && CheckForTagNotPresent(UserTag.ZombieHqUnlockSequencePlayed));
        }

        public virtual bool IsZombieHqUnlocked()
        {
            return IsFeatureUnlockQuestCompleted(F_UNLOCK_ZOMBIE_HQ);
        }

        public virtual int GetZombieHqUnlockCount()
        {
            // The quest's games threshold plus the tag's stored value, minus games completed.
            // Example: threshold 5, tag value 3 and 6 games completed give 2; with more games the
            // result drops below zero, since nothing clamps it.
            int gamesPlayedToShow = GetGamesPlayedToShowForQuest(F_UNLOCK_ZOMBIE_HQ);
            int secondsToCount = UserService.GetTagValue(DynamicTagType.ZombieHqTransitionSeconds, F_UNLOCK_ZOMBIE_HQ);

            int totalCont = gamesPlayedToShow + secondsToCount;
            totalCont -= ProgressionUtility.GetCompletedGameCount();

            return totalCont;
        }

        /// <summary>
        /// Each choice check needs the matching hero unlock quest completed and the tag its choice sets
        /// still absent.
        /// </summary>
        public virtual bool ShouldShowFirstZombieUnlockChoice()
        {
            return IsFeatureUnlockQuestCompleted("F_UnlockZombieHero2")
                   && CheckForTagNotPresent(UserTag.HasChosenFirstZombieHero);
        }

        public virtual bool ShouldShowSecondZombieUnlockChoice()
        {
            return IsFeatureUnlockQuestCompleted("F_UnlockZombieHero3")
                   && CheckForTagNotPresent(UserTag.HasChosenSecondZombieHero);
        }

        public virtual bool ShouldShowFirstPlantUnlockChoice()
        {
            return IsFeatureUnlockQuestCompleted("F_UnlockPlantHero2")
                   && CheckForTagNotPresent(UserTag.HasChosenSecondPlantHero);
        }

        public virtual bool ShouldShowSecondPlantUnlockChoice()
        {
            return IsFeatureUnlockQuestCompleted("F_UnlockPlantHero3")
                   && CheckForTagNotPresent(UserTag.HasChosenThirdPlantHero);
        }

        public virtual bool IsMulliganUnlocked()
        {
            return IsFeatureUnlockQuestCompleted(F_UNLOCK_MULLIGAN);
        }
    }
}
