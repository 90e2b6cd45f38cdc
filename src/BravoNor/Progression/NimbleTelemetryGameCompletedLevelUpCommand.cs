/*
 * Logs a level-up telemetry event with three string values. The first is the whole seconds since
 * the previous completed game, and it also updates that stored time. The second is the floored
 * gameplay time, or an empty string if none is recorded. The third is the combined count of PvP
 * and PvE games played.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using System;
using System.Collections.Generic;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Progression
{
    public class NimbleTelemetryGameCompletedLevelUpCommand : HeroesCommand
    {
        const string LEVEL_UP_COUNTER_NAME = "NIMBLESTANDARD::LEVEL_UP";
        const string DURATION_KEY = "NIMBLESTANDARD::KEY_DURATION";
        const string GAMEPLAY_DURATION_KEY = "NIMBLESTANDARD::KEY_GAMEPLAY_DURATION";
        const string LEVEL_KEY = "NIMBLESTANDARD::KEY_USER_LEVEL";

        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

        [Inject]
        public NimbleTelemetry NimbleTelemetry { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        public override void Execute()
        {
            NimbleTelemetry.LogEvent(LEVEL_UP_COUNTER_NAME, GetParameters());
        }

        Dictionary<string, string> GetParameters()
        {
            // Building this dictionary has a side effect. GetAndUpdateLastGameCompleted stores the
            // current time, so each run reports the time since the previous run.
            return new Dictionary<string, string>
            {
                { DURATION_KEY, GetAndUpdateLastGameCompleted() },
                { GAMEPLAY_DURATION_KEY, GetGameplayDuration() },
                { LEVEL_KEY, GetTotalGamesPlayed() }
            };
        }

        string GetAndUpdateLastGameCompleted()
        {
            DateTime currentDateTime = DateTimeFactory.UtcNow();
            LocalData localData = LocalDataProvider.GetLocalData();
            // The seconds are floored before the int cast. A game last completed 90.7 seconds ago
            // is reported as "90".
            TimeSpan timeSinceLastGameCompleted = currentDateTime.Subtract(localData.LastGameCompleted);
            double totalSeconds = timeSinceLastGameCompleted.TotalSeconds;
            localData.LastGameCompleted = currentDateTime;
            // The new time is persisted right away, so it still applies if the app restarts before
            // the next game.
            LocalDataProvider.PersistLocalData();
            return ((int)Math.Floor(totalSeconds)).ToString();
        }

        string GetGameplayDuration()
        {
            // GameTimeSeconds is nullable. When it has no value, the parameter is sent as an empty
            // string instead of being left out.
            if (CopernicusGameplayEventDataHolder.CommonGameplayEventData.GameTimeSeconds != null)
            {
                // The value is floored, so 45.9 is reported as "45".
                return ((int)Math.Floor((double)CopernicusGameplayEventDataHolder.CommonGameplayEventData.GameTimeSeconds.Value)).ToString();
            }
            return string.Empty;
        }

        string GetTotalGamesPlayed()
        {
            // The sum of both game-count tags is sent under the user level key. For example, 7 PvP
            // and 3 PvE games give "10".
            return (UserService.GetTagValue(UserTag.PvPGamesPlayed) + UserService.GetTagValue(UserTag.PvEGamesPlayed)).ToString();
        }
    }
}
