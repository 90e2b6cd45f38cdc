/*
 * Fills the PvP section of the debug menu with entries for the server URL, log verbosity, the
 * local AI strategy, stored PvP progress, cheat config values and a few screens and events, each
 * wired to a callback here. InjectionBinder must be assigned before AddEntries, because the URL
 * and AI entries resolve instances through it while they are built; other callbacks resolve their
 * instances only when fired. URL edits and the logging state are persisted in PlayerPrefs, while
 * star and rank edits go through PvpDataService.
 */
using BravoNor.Utilities;
using UnityEngine;
using BravoNor.Engine;
using BravoNor.Game;
using System;
using BravoNor.Social;
using BravoNor.Multiplayer.Config;
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Engine.Dtos;
using BravoNor.GameOver;
using strange.extensions.injector.api;

namespace BravoNor.PVP
{
    public class PvpDebugEntrySetBuilder: DebugEntrySetBuilder
    {
        public const string LOCAL_SERVER_BASE_URI = "pvpUrlKey";
        private const string PVP_LOGGING = "allThePvpLoggings";
        /// <summary>
        /// Public field that PvpDebugScopeCommand assigns just before AddEntries; it is null until
        /// then.
        /// </summary>
        public IInjectionBinder InjectionBinder;

        [Inject]
        public ResourceInstantiator Instantiator { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public LogLevelChanger LogLevelChanger { private get; set; }
        
        [Inject]
        public PvpSelectionPersister SelectionPersister { private get; set; }

        [Inject]
        public ShowManualChallengeScreenSignal ShowManualChallengeScreenSignal { private get; set; }

        [Inject]
        public DebugConfig CheatsConfig { private get; set; }
        
        [Inject]
        public PvpDataService PvpDataService { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            AddUrlInputNode(entrySet);
            // A stored value of 1 means the quiet Error level, so the verbose toggle starts
            // checked for any other value, including the 0 returned for a missing key.
            var toggle = PlayerPrefs.GetInt(PVP_LOGGING) == 1;
            entrySet.AddToggleEntry("PVP/Pvp Logging Verbose", !toggle, TogglePvpLogging);
            AddAiSettings(entrySet);
            entrySet.AddActionEntry("PVP/Reset Selections", ClearModeSelection);
            entrySet.AddActionEntry("PVP/Send AppPause Event", SendAppBackgroundedEvent);
            // Each int entry receives the value read here as its starting value; its setter
            // callback applies later edits.
            entrySet.AddIntDataEntry("PVP/Stars", PvpDataService.GetPvpData().Stars, SetPvpStars);
            entrySet.AddIntDataEntry("PVP/StreakStars", PvpDataService.GetPvpData().StreakStars, SetPvpStreakStars);
            entrySet.AddIntDataEntry("PVP/Rank", PvpDataService.GetPvpData().Rank, SetPvpRank);
            entrySet.AddFloatDataEntry("PVP/LatencyTime", CheatsConfig.FakePvpLatencyTimeInMilliseconds, 250f, ChangedFakePvpLatencyTime);
            entrySet.AddToggleEntry("PVP/TestEnv", false, ToggleTestUrl);
            entrySet.AddActionEntry("PVP/Show Star Reward Screen", ShowStarReward);
            entrySet.AddActionEntry("PVP/Manual Challenge", ShowManualChallengeScreenSignal.Dispatch);
            entrySet.AddIntDataEntry("PVP/Forced Polling Retries", CheatsConfig.ForcedPvpPollingRetries, ChangeForcedPollingRetryCount);
            entrySet.AddIntDataEntry("PVP/Forced Sending Retries", CheatsConfig.ForcedPvpSendingRetries, ChangeForcedSendingRetryCount);
            // The lambda writes straight into DebugConfig, like the retry and latency setters
            // below.
            entrySet.AddToggleEntry("PVP/Use Hacked Superpowers", CheatsConfig.UseHackedSuperpowerCards,
                newValue => CheatsConfig.UseHackedSuperpowerCards = newValue);
        }

        private void AddAiSettings(DebugMenuEntrySet entrySet)
        {
            var gameConfig = InjectionBinder.GetInstance<GameConfig>();
            // The entry starts from the GameConfig strategy, and ToggleAi writes each new choice
            // back to GameConfig.
            var aiSetting = new TogglePvpAiStrategyEntryNode(gameConfig.LocalPlayerAIStrategy);
            aiSetting.ValueChangedSignal.AddListener(ToggleAi);
            entrySet.AddEntry("PVP/AI Enabled", aiSetting);
        }

        private void ChangedFakePvpLatencyTime(float value)
        {
            CheatsConfig.FakePvpLatencyTimeInMilliseconds = value;
        }

        private void ChangeForcedSendingRetryCount(int value)
        {
            CheatsConfig.ForcedPvpSendingRetries = value;
        }

        private void ChangeForcedPollingRetryCount(int value)
        {
            CheatsConfig.ForcedPvpPollingRetries = value;
        }

        private void ShowStarReward()
        {
            var showStarRewardsScreen = InjectionBinder.GetInstance<ShowStarRewardsScreenSignal>();
            showStarRewardsScreen.Dispatch();
        }

        private void SetPvpStars(int stars)
        {
            // Builds a new PvpData that keeps the old rank and streak stars, so UpdatePvpData
            // saves it, keeps the old object as previous data and dispatches the change signal.
            var oldData = PvpDataService.GetPvpData();
            var newData = new PvpData {Rank = oldData.Rank, Stars = stars, StreakStars = oldData.StreakStars};
            PvpDataService.UpdatePvpData(newData);
        }

        private void SetPvpStreakStars(int streakStars)
        {
            // Edits the cached object in place; nothing is written or signalled until SavePvpData
            // runs or another setter copies the value into new data.
            var currentData = PvpDataService.GetPvpData();
            currentData.StreakStars = streakStars;
        }

        private void SetPvpRank(int rank)
        {
            var oldData = PvpDataService.GetPvpData();
            var newData = new PvpData {Rank = rank, Stars = oldData.Stars, StreakStars = oldData.StreakStars};
            PvpDataService.UpdatePvpData(newData);
        }

        private void SendAppBackgroundedEvent()
        {
            var signal = InjectionBinder.GetInstance<AppPauseStatusChangedSignal>();
            signal.Dispatch(true);
        }

        private void ClearModeSelection()
        {
            SelectionPersister.ResetSelections();
        }

        private void ToggleTestUrl(bool enabled)
        {
            // Only switching the toggle on does anything; switching it off leaves the current URL
            // in place.
            if(enabled)
            {
                UpdateUrl("https://pvp-test.example");
            }
        }

        /// <summary>
        /// Applies the URL to the live factory and stores it under LOCAL_SERVER_BASE_URI, the same
        /// two steps the URL input entry performs.
        /// </summary>
        private void UpdateUrl(string url)
        {
            var urlFactory = InjectionBinder.GetInstance<MultiplayerUrlFactory>();
            urlFactory.SetUrl(url);
            PlayerPrefs.SetString(LOCAL_SERVER_BASE_URI, url);
        }

        private void ToggleAi(PvpAIStrategy aiStrategyEnum)
        {
            var config = InjectionBinder.GetInstance<GameConfig>();
            config.LocalPlayerAIStrategy = aiStrategyEnum;
        }

        private void TogglePvpLogging(bool toggle)
        {
            // The bool from the toggle is ignored and only the stored state is flipped: a stored 1
            // becomes 0 with the verbose Debug level, and 0 or any other value becomes 1 with the
            // Error level.
            var state = PlayerPrefs.GetInt(PVP_LOGGING);
            ChannelLoggerLevel level = ChannelLoggerLevel.Debug;
            if(state == 1)
            {
                state = 0;
            }
            else
            {
                state = 1;
                level = ChannelLoggerLevel.Error;
            }
            ToggleLevel(state, level);
        }

        private void ToggleLevel(int isEnabled, ChannelLoggerLevel level)
        {
            PlayerPrefs.SetInt(PVP_LOGGING, isEnabled);
            ChannelLogger.LogError("PVP", string.Format("Setting log levels to:{0}", level));
            LogLevelChanger.SetThreshold("PVP", level, true);
            LogLevelChanger.SetThreshold("RECS", level, true);
            // NET stays at Information whichever way the toggle goes; every other channel listed
            // here follows the chosen level.
            LogLevelChanger.SetThreshold("NET", ChannelLoggerLevel.Information, true);
            LogLevelChanger.SetThreshold("NIM_EVT", level, true);
            LogLevelChanger.SetThreshold("GAME", level, true);
            LogLevelChanger.SetThreshold("TURN_TIMERS", level, true);
            LogLevelChanger.SetThreshold("SCREEN_LOADER", level, true);
        }

        private void AddUrlInputNode(DebugMenuEntrySet entrySet)
        {
            var urlFactory = InjectionBinder.GetInstance<MultiplayerUrlFactory>();
            // The input field starts out showing the factory's current base URL.
            var currentUrl = urlFactory.GetBaseUrl();
            Action<string> callback = (url) =>
            {
                urlFactory.SetUrl(url);
                PlayerPrefs.SetString(LOCAL_SERVER_BASE_URI, url);
            };
            entrySet.AddInputFieldEntry("PVP/Set pvp url", Instantiator, currentUrl, callback);
        }


    }
}
