/*
 * Checks a daily battle system config before use, returning false and logging a message at the
 * first rule that fails. ValidateSystemConfig checks the grace period, requires each dictionary
 * key to match its cycle's Id, validates each cycle, and then checks cycle start dates against one
 * another. ValidateCycleConfig checks each cycle and in turn validates its battles and cumulative
 * rewards through ValidateBattleConfig and ValidateRewardsConfig. A nested failure therefore logs
 * its own detail followed by the caller's more general message. Logging goes to the injected
 * channel logger, or to Unity's console when none was given.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.DailyBattle
{
    public class DailyBattleSystemConfigValidator
    {
        /// <summary>
        /// A cycle must contain exactly this many battles; EXPECTED_SECONDS_PER_BATTLE is 86400
        /// seconds, one day.
        /// </summary>
        public const int EXPECTED_BATTLES_PER_CYCLE = 7;
        public const int EXPECTED_SECONDS_PER_BATTLE = 24 * 60 * 60;
        /// <summary>
        /// This is seven days in seconds, 604800, equal to seven one-day battles. It is both the
        /// lower bound for GracePeriod and the exact spacing required between consecutive cycle
        /// starts.
        /// </summary>
        public const int EXPECTED_MINIMUM_GRACE_PERIOD = 7 * 24 * 60 * 60;
        public const int EXPECTED_CUMULATIVE_REWARD_ENTRIES = 3;

        private readonly ChannelLogger ChannelLogger;

        /// <summary>
        /// A null logger is allowed; LogError then falls back to Debug.LogError.
        /// </summary>
        public DailyBattleSystemConfigValidator(ChannelLogger logger)
        {
            ChannelLogger = logger;
        }

        public bool ValidateSystemConfig(DailyBattleSystemConfig config)
        {
            if (config.GracePeriod < EXPECTED_MINIMUM_GRACE_PERIOD)
            {
                LogError("DAILY_BATTLE", 
                    $"System GracePeriod is too short (must be at least {EXPECTED_MINIMUM_GRACE_PERIOD})");
                return false;
            }

            // The grace period check runs before this null check, so a short grace period is
            // reported even when Cycles is missing.
            if (config.Cycles == null)
            {
                LogError("DAILY_BATTLE", "System Cycles dictionary is null!");
                return false;
            }

            foreach (var id in config.Cycles)
            {
                string cycleId = id.Key;
                var cycle = id.Value;
                // Keys are compared with the cycle Id converted to a string, the same form
                // FindCycleConfig uses to look cycles up by key.
                if (!cycle.Id.ToString().Equals(cycleId))
                {
                    LogError("DAILY_BATTLE", 
                        "System Cycles dictionary has a key that does match the CycleId that it points " +
                               "to!");
                    return false;
                }
                if (!ValidateCycleConfig(cycle))
                {
                    LogError("DAILY_BATTLE",
                               "System Cycles dictionary has an invalid cycle!");
                    return false;
                }
            }

            // Make sure the sorted cycles don't overlap with each other, or have any gap longer than the grace period
            var sortedCycles = new List<DailyBattleCycleConfig>(config.Cycles.Values);
            // Cycles are sorted by start date so only neighbours need comparing; with zero or one
            // cycle the loop does not run and the config passes.
            sortedCycles.Sort((DailyBattleCycleConfig a, DailyBattleCycleConfig b) => { return a.StartDate.CompareTo(b.StartDate); });
            for (int i = 1; i < sortedCycles.Count; i++)
            {
                var currentCycle = sortedCycles[i];
                var previousCycle = sortedCycles[i - 1];
                // Spacing is measured from the constant, not from config.GracePeriod. If the
                // previous cycle starts at 1000000, the next must start at exactly 1604800:
                // earlier is reported as an overlap and later as a gap. Two cycles with the same
                // start count as an overlap.
                long previousCycleGraceEnd = previousCycle.StartDate + EXPECTED_MINIMUM_GRACE_PERIOD;
                if (currentCycle.StartDate < previousCycleGraceEnd)
                {
                    LogError("DAILY_BATTLE",
                        $"There is an overlap between cycles with Id {previousCycle.Id} and Id {currentCycle.Id}!");
                    return false;
                }
                else if (currentCycle.StartDate > previousCycleGraceEnd)
                {
                    LogError("DAILY_BATTLE",
                        $"There is a gap between cycles with Id {previousCycle.Id} and Id {currentCycle.Id}!");
                    return false;
                }
            }

            return true;
        }

        public bool ValidateCycleConfig(DailyBattleCycleConfig config)
        {
            if (config.Battles == null)
            {
                LogError("DAILY_BATTLE", "Cycle has a null Battles list!");
                return false;
            }
            // The count must be exactly seven. FindCycleForTime derives a cycle's end from its
            // battle count, so this also fixes each cycle at seven days.
            if (config.Battles.Count != EXPECTED_BATTLES_PER_CYCLE)
            {
                LogError("DAILY_BATTLE", 
                    $"Cycle has {config.Battles.Count} battles but we need {EXPECTED_BATTLES_PER_CYCLE}!");
                return false;
            }
            foreach (var battle in config.Battles)
            {
                if (!ValidateBattleConfig(battle))
                {
                    LogError("DAILY_BATTLE", $"Cycle Id {config.Id} has an invalid battle!");
                    return false;
                }
            }

            // Validate each of the cumulative rewards
            if (config.CumulativeRewards == null)
            {
                LogError("DAILY_BATTLE", $"Cycle Id {config.Id} has a null CumulativeRewards!");
                return false;
            }
            // Exactly three cumulative reward entries are required, each keyed by a day number
            // that the screen code parses with int.TryParse.
            if (config.CumulativeRewards.Count != EXPECTED_CUMULATIVE_REWARD_ENTRIES)
            {
                LogError("DAILY_BATTLE", 
                    $"Cycle Id {config.Id} has a {config.CumulativeRewards.Count} CumulativeRewards " +
                    $"but we need {EXPECTED_CUMULATIVE_REWARD_ENTRIES}!");
                return false;
            }
            foreach (KeyValuePair<string, DailyBattleRewards> dictEntrypair in config.CumulativeRewards)
            {
                string key = dictEntrypair.Key;
                int parsed;
                bool parseSuccess = int.TryParse(key, out parsed);
                if (!parseSuccess)
                {
                    LogError("DAILY_BATTLE",
                        $"Cycle Id {config.Id} has a CumulativeRewards entry with a non-numeric key!");
                    return false;
                }
                bool rewardsConfigIsValid = ValidateRewardsConfig(dictEntrypair.Value);
                if (!rewardsConfigIsValid)
                {
                    LogError("DAILY_BATTLE", $"Cycle Id {config.Id} has an invalid reward entry!");
                    return false;
                }
            }
            return true;
        }

        public bool ValidateBattleConfig(DailyBattleConfig config)
        {
            if (string.IsNullOrEmpty(config.NodeId))
            {
                LogError("DAILY_BATTLE", "Battle does not have a node specified!");
                return false;
            }

            if (string.IsNullOrEmpty(config.RulesLocKey))
            {
                LogError("DAILY_BATTLE", "Battle does not have rules text specified!");
                return false;
            }

            if (string.IsNullOrEmpty(config.TitleLocKey))
            {
                LogError("DAILY_BATTLE", "Battle does not have a title specified!");
                return false;
            }

            // A showcase card id of -1 means none; exactly one of card or deck recipe must be set.
            bool hasShowcaseCard = config.ShowcaseCardId != -1;
            bool hasShowcaseDeckRecipe = !string.IsNullOrEmpty(config.ShowcaseDeckRecipeId);
            if (hasShowcaseCard && hasShowcaseDeckRecipe)
            {
                LogError("DAILY_BATTLE",
                    "Battle has both a showcase card and a showcase deck recipe! Can only support one or the " +
                    "other.");
                return false;
            }
            if (!hasShowcaseCard && !hasShowcaseDeckRecipe)
            {
                LogError("DAILY_BATTLE",
                    "Battle has neither a showcase card nor a showcase deck recipe! Must have one or the other.");
                return false;
            }

            if (config.Rewards == null)
            {
                LogError("DAILY_BATTLE", "Battle has a null Rewards value!");
                return false;
            }
            if (!ValidateRewardsConfig(config.Rewards))
            {
                LogError("DAILY_BATTLE", "Battle has invalid Rewards!");
                return false;
            }

            return true;
        }

        public bool ValidateRewardsConfig(DailyBattleRewards rewards)
        {
            // Only a single reward type per reward structure is supported.
            if (rewards.pack == null)
            {
                LogError("DAILY_BATTLE", "Reward structure has a null 'pack' value!");
                return false;
            }

            // Counts how many reward kinds are filled in, with a cardId of -1 and non-positive
            // amounts counting as empty. More than one fails and zero passes, so an empty reward
            // structure is accepted. For example, gems 10 with sparks 5 gives a count of 2 and
            // fails.
            int numValidRewards = 0;
            if (rewards.cardId != -1) numValidRewards++;
            if (rewards.gems > 0) numValidRewards++;
            if (rewards.pack.Count > 0) numValidRewards++;
            if (rewards.sparks > 0) numValidRewards++;
            if (rewards.tickets > 0) numValidRewards++;
            if (numValidRewards > 1)
            {
                LogError("DAILY_BATTLE", 
                    $"Reward structure has {numValidRewards} specified rewards, but we only support 1!");
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Only the message reaches Debug.LogError; the channel name is dropped on that path.
        /// </summary>
        void LogError(string channelName, string message)
        {
            if (ChannelLogger != null)
            {
                ChannelLogger.LogError(channelName, message);
            }
            else
            {
                Debug.LogError(message);
            }
        }
    }
}
