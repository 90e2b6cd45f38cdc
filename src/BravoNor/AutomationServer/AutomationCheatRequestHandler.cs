/*
 * Carries out automation cheat commands against the running game and builds their JSON replies.
 * StartCheat switches on the request's command and takes services, signals and config objects from
 * the injection binder given at construction (or, for win and lose, from the scene's base
 * context). It changes game state, then reports through controller.HandleRequest: Pass when the
 * case returns normally, or Fail with the exception text if it throws. HandleRequest turns that
 * result into a dictionary whose shape depends on the command, filled with device data, animation
 * queue text, the RNG seed, used bundles or a screenshot count.
 */
using System;
using System.Collections.Generic;
using TouchScript;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Core;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.Social;
using BravoNor.Utilities;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.framework.api;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Linq;
using BravoNor.Multiplayer.Config;

namespace BravoNor.AutomationServer
{
    public class AutomationCheatRequestHandler
    {
        /// <summary>
        /// Source of every service the cheats use; when it is null, StartCheat answers each request
        /// with Fail and changes nothing.
        /// </summary>
        private readonly IInjectionBinder InjectionBinder;

        public AutomationCheatRequestHandler(IInjectionBinder injectionBinder)
        {
            InjectionBinder = injectionBinder;
        }

        /// <summary>
        /// Runs one cheat and sends one reply through the controller. Each case parses its own
        /// parameter format, so a missing or malformed parameter usually throws (a member call on
        /// null, FormatException, a duplicate key) and ends as Fail. Anything a case changed before
        /// the throw stays changed.
        /// </summary>
        public void StartCheat(AutomationCheatRequest request, AutomationServerController controller)
        {
            if (InjectionBinder != null)
            {
                try
                {
                    switch (request.Command)
                    {
                        case AutomationCheatCommandType.PerformanceMetrics:
                            PerformanceRunType performanceMetricsType;
                            // Matching is exact and case-sensitive, so "FPS", null or any other
                            // text selects None, and None is still dispatched.
                            switch (request.Parameter)
                            {
                                case "fps":    
                                    performanceMetricsType = PerformanceRunType.Fps;
                                    break;
                                case "memory":
                                    performanceMetricsType = PerformanceRunType.Memory;
                                    break;
                                case "all":
                                    performanceMetricsType = PerformanceRunType.All;
                                    break;
                                default:
                                    performanceMetricsType = PerformanceRunType.None;
                                    break;
                            }
                            ShowPerformanceMetricsSignal signal = InjectionBinder.GetInstance<ShowPerformanceMetricsSignal>();
                            signal.Dispatch(performanceMetricsType);
                            break;
                        case AutomationCheatCommandType.WinGame:
                            // Win and lose use the injection binder of the base context found in
                            // the scene, not the handler's own; when no context is found nothing
                            // is dispatched, but Pass is still sent.
                            BaseContext baseContext = AutomationGameObjectUtils.GetBaseContext();
                            if (baseContext != null)
                            {
                                ConcedeForOpponentSignal winGameSignal = baseContext.injectionBinder.GetInstance<ConcedeForOpponentSignal>();
                                winGameSignal.Dispatch();
                            }
                            break;
                        case AutomationCheatCommandType.LoseGame:
                            BaseContext baseContextLoseGame = AutomationGameObjectUtils.GetBaseContext();
                            if (baseContextLoseGame != null)
                            {
                                ConcedForPlayerSignal loseGameSignal = baseContextLoseGame.injectionBinder.GetInstance<ConcedForPlayerSignal>();
                                loseGameSignal.Dispatch();
                            }
                            break;
                        case AutomationCheatCommandType.ResetProfile:
                            // Errors from fetching or dispatching the reset signal are only
                            // logged, so this case still replies Pass.
                            try
                            {
                                ResetPlayerSignal resetSignal = InjectionBinder.GetInstance<ResetPlayerSignal>();
                                resetSignal.Dispatch();
                            }
                            catch (Exception e)
                            {
                                Debug.Log("Cheat reset profile error " + e.Message);      
                            }
                            break;
                        case AutomationCheatCommandType.SpeedUpGame:
                            // An empty parameter doubles the speed; "4" sets timeScale to 4; a
                            // non-numeric value throws and gives Fail. ResetGameSpeed puts it back
                            // to 1.
                            int multiplier = string.IsNullOrEmpty(request.Parameter) ? 2 : Convert.ToInt32(request.Parameter);
                            Time.timeScale = multiplier;
                            break;
                        case AutomationCheatCommandType.ResetGameSpeed:
                            Time.timeScale = 1;
                            break;
                        case AutomationCheatCommandType.EnableAutoPlay:
                            // Auto play sets both the cheat flag and an AI strategy; disabling
                            // clears the flag and sets the strategy to Disabled.
                            InjectionBinder.GetInstance<GameConfig>().CheatPlayAsAI = true;
                            InjectionBinder.GetInstance<GameConfig>().LocalPlayerAIStrategy = PvpAIStrategy.Normal;
                            break;
                        case AutomationCheatCommandType.DisableAutoPlay:
                            InjectionBinder.GetInstance<GameConfig>().CheatPlayAsAI = false;
                            InjectionBinder.GetInstance<GameConfig>().LocalPlayerAIStrategy = PvpAIStrategy.Disabled;
                            break;
                        case AutomationCheatCommandType.EnableAlwaysShowReturnToHqButton:
                            InjectionBinder.GetInstance<DebugConfig>().AlwaysShowReturnToHqButtonOnYouWonSummary = true;
                            break;
                        case AutomationCheatCommandType.JumpToNode:
                            ProgressionDataService progressionDataService = InjectionBinder.GetInstance<ProgressionDataService>();
                            PvEProgressTracker progressTracker = InjectionBinder.GetInstance<PvEProgressTracker>();
                            ProgressionUtility progressionUtility = InjectionBinder.GetInstance<ProgressionUtility>(); 
                            // Only these two services are checked; when either is missing no node
                            // is recorded and Pass is still sent.
                            if (progressionDataService != null && progressionUtility != null)
                            {
                                // The parameter is a progression name with an optional node number
                                // after a colon: "Forest:3" gives name "Forest" and node 3, while
                                // "Forest" gives no node, which JumpToNode treats as 0. Only the
                                // node part is trimmed.
                                string progressionName = request.Parameter.Contains(":") ? request.Parameter.Split(':')[0] : request.Parameter;

                                int? nodeNum = null;
                                if (request.Parameter.Contains(":"))
                                {
                                    nodeNum = Convert.ToInt32(request.Parameter.Split(':')[1].Trim());
                                }

                                JumpToNode(progressTracker, progressionUtility, progressionName, nodeNum);
                            }
                            break;
                        case AutomationCheatCommandType.StartContinuousScreenshots:
                            // Each request adds a new screenshot component to the GameObject named
                            // ApplicationRoot and hands it the request and the controller; if that
                            // object is absent, the call on null throws and the request fails.
                            var app = GameObject.Find("ApplicationRoot");
                            var continuousObjHandler = app.AddComponent<AutomationCheatContinuousScreenshotBehavior>();
                            continuousObjHandler.StartContinuousScreenshots(request, controller);
                            break;
                        case AutomationCheatCommandType.StopContinuousScreenshots:
                            // Stopping clears the static flag that the screenshot component reads.
                            // Only when no run is active does this case reply Pass itself, because
                            // the shared Pass after the switch skips this command.
                            if (AutomationCheatContinuousScreenshotBehavior.TakeScreenshots)
                            {
                                AutomationCheatContinuousScreenshotBehavior.TakeScreenshots = false;
                            }
                            else
                            {
                                controller.HandleRequest(request, "Pass", string.Empty);
                            }
                            break;
                        case AutomationCheatCommandType.AddCardToInventory:
                            Dictionary<int, int> cardsToAdd = new Dictionary<int, int>();
                            // Format is comma-separated ids with an optional quantity after a
                            // colon: "101,102:3" adds ids 101 and 102 with 3 each, and "101" adds
                            // one copy. A repeated id makes Dictionary.Add throw, so nothing is
                            // dispatched and the request fails.
                            string paramA = request.Parameter.Contains(":") ? request.Parameter.Split(':')[0] : request.Parameter;
                            string[] cardIds = paramA.Contains(",") ? paramA.Split(',') : new string[] { paramA };
                            int quantity = request.Parameter.Contains(":") ? int.Parse(request.Parameter.Split(':')[1].Trim()) : 1;
                            foreach(string cardId in cardIds)
                            {
                                int id = Convert.ToInt32(cardId);
                                cardsToAdd.Add(id, quantity);
                            }
                            var addCardToInventorySignal = InjectionBinder.GetInstance<AddCardsToLocalPlayerInventorySignal>();
                            addCardToInventorySignal.Dispatch(cardsToAdd);
                            break;
                        case AutomationCheatCommandType.AddGems:
                            // Without a local inventory the gems are skipped silently and Pass is
                            // sent. Otherwise the trimmed integer is added to GemsEarned, so "50"
                            // raises it by 50.
                            if (InjectionBinder.GetInstance<PlayerInventoryHolder>().HasLocalPlayerInventory())
                            {
                                PlayerInventory playerInventory = InjectionBinder.GetInstance<PlayerInventoryHolder>().GetLocalPlayerInventory();
                                playerInventory.GemsEarned += int.Parse(request.Parameter.Trim());
                            }
                            break;
                        case AutomationCheatCommandType.AddHeroesToInventory:
                            List<string> heroIds = new List<string>();
                            // Ids are comma separated and each is trimmed, so "h1, h2" becomes
                            // ["h1","h2"]; text with no comma becomes a one-element list.
                            if (request.Parameter.Contains(","))                            
                            {
                                string[] idArray = request.Parameter.Split(',');
                                foreach (string id in idArray)
                                {
                                    heroIds.Add(id.Trim());
                                }
                            }
                            else
                            {
                                heroIds.Add(request.Parameter.Trim());
                            }

                            var addHeroToInventorySignal = InjectionBinder.GetInstance<AddHeroesToLocalPlayerInventorySignal>();
                            addHeroToInventorySignal.Dispatch(heroIds);
                            break;
                        case AutomationCheatCommandType.UnlockAllHeroes:
                            var addHeroesToInventorySignal = InjectionBinder.GetInstance<AddHeroesToLocalPlayerInventorySignal>();
                            // Every id from the hero data service goes through the same signal
                            // that AddHeroesToInventory uses.
                            List<string> heroIdsToUnlock = InjectionBinder.GetInstance<HeroDataService>().GetAllHeroIds();
                            addHeroesToInventorySignal.Dispatch(heroIdsToUnlock);
                            break;
                        case AutomationCheatCommandType.AllowCashPurchases:
                            break;
                        case AutomationCheatCommandType.UseCheatsPurchaseFlow:
                            // bool.Parse accepts "true" or "false" in any letter case; any other
                            // text throws and the request fails.
                            InjectionBinder.GetInstance<DebugConfig>().UseCheatsPurchaseFlow = bool.Parse(request.Parameter);
                            break;
                        case AutomationCheatCommandType.SkipTutorials:
                            for (var tagValue = UserTag.LastCompletedPlantModeIndex; tagValue < UserTag.LastCompletedProgressionModeIndex; tagValue++)
                            {
                                QuestProgressionDebugEntryNode setNode = new QuestProgressionDebugEntryNode((int) tagValue);
                                setNode.SetProgressionSignal.AddListener(InjectionBinder.GetInstance<DebugSetQuestLinearProgressionSignal>().Dispatch);
                            }
                            // Every UserTag value is passed to Tag with 1, and the user data is
                            // saved once after the loop.
                            foreach (UserTag tagValue in Enum.GetValues(typeof(UserTag)))
                            {
                                InjectionBinder.GetInstance<UserService>().Tag(tagValue, 1);
                            }
                            InjectionBinder.GetInstance<UserService>().Save();
                            break;
                        case AutomationCheatCommandType.SetGamesCompletedAsPlants:
                            // The trimmed parameter is the target count; UnsafeSetTagValue turns
                            // it into a change from the current value and saves.
                            UnsafeSetTagValue(InjectionBinder.GetInstance<UserService>(), UserTag.PvEGamesCompletedAsPlants, int.Parse(request.Parameter.Trim()));                            
                            break;
                        case AutomationCheatCommandType.SetGamesCompletedAsZombies:
                            UnsafeSetTagValue(InjectionBinder.GetInstance<UserService>(), UserTag.PvEGamesCompletedAsZombies, int.Parse(request.Parameter.Trim()));                            
                            break;
                        case AutomationCheatCommandType.UnlockZombieHq:
                            InjectionBinder.GetInstance<UserService>().Tag(DynamicTagType.FeatureToggleFlag, DynamicTags.ZombieHqUnlock, 1);
                            break;
                        case AutomationCheatCommandType.ResetGame:
                            InjectionBinder.GetInstance<SocialService>().PrepareForGameRestart();
                            break;
                        case AutomationCheatCommandType.AddGemQuest:
                            InjectionBinder.GetInstance<QuestProvider>().DebugCheatAssignQuest(request.Parameter);
                            break;
                        case AutomationCheatCommandType.UnlockAllSilverCards:
                            // Usable cards are first collected with quantity 4 each. That set is
                            // then narrowed to cards whose data has Set "Silver", with each card's
                            // data looked up again by id. A duplicate Id among all cards makes Add
                            // throw and fails the request.
                            var allCards = new List<CardData>();
                            InjectionBinder.GetInstance<CardDataProvider>().GetAllCards(allCards);
                            var cards = new Dictionary<int, int>();
                            foreach (CardData card in allCards)
                            {
                                if (!card.Usable)
                                {
                                    continue;
                                }
                                cards.Add(card.Id, 4);
                            }
                            // Only silver
                            var silverCards = cards
                                .Where(pair => InjectionBinder.GetInstance<CardDataProvider>().GetCardData(pair.Key).Set == "Silver")
                                .ToDictionary(pair => pair.Key, pair => pair.Value);
                            
                            InjectionBinder.GetInstance<AddCardsToLocalPlayerInventorySignal>().Dispatch(silverCards);
                            break;
                        case AutomationCheatCommandType.LimitFps:
                            // vSync is turned off because Unity ignores targetFrameRate while
                            // vSyncCount is non-zero; a non-numeric parameter throws before either
                            // setting changes.
                            UnityEngine.Application.targetFrameRate = int.Parse(request.Parameter);
                            QualitySettings.vSyncCount = 0;
                            break;
                        case AutomationCheatCommandType.SetLogLevel:
                            // An unrecognised level name falls back to Error. The first empty
                            // channel name is removed before the threshold is applied to every
                            // remaining channel.
                            ChannelLoggerLevel logLevel = ParseLogLevel(request.Parameter);
                            List<string> channelNames = LogChannels.GetAllChannelNames();
                            channelNames.Remove(string.Empty);
                            foreach (string channelName in channelNames)
                            {                                
                                InjectionBinder.GetInstance<LogLevelChanger>().SetThreshold(channelName, logLevel, true);
                            }
                            break;
                        case AutomationCheatCommandType.TurnOffIncentivizedAds:
                            InjectionBinder.GetInstance<ThrottleOverrider>().SetOverride(GatsFeatureToggleKeys.IncentivizedAds2.ToString(), 0);
                            break;
                    }
                    // Every command except stopping screenshots gets its Pass reply here; that
                    // command replies from its own case.
                    if ((request.Command != AutomationCheatCommandType.StopContinuousScreenshots))
                    {
                        controller.HandleRequest(request, "Pass", string.Empty);
                    }
                }
                catch (Exception e)
                {
                    // Any exception from a case lands here, including parse errors, and its
                    // message becomes the Fail text.
                    controller.HandleRequest(request, "Fail", e.Message);
                }
            }
            else
            {
                controller.HandleRequest(request, "Fail", "No Injection InjectionBinder");
            }
        }

        /// <summary>
        /// Compares the text with every ChannelLoggerLevel name exactly and case-sensitively. Null,
        /// a different letter case or an unknown name leaves the default Error.
        /// </summary>
        private ChannelLoggerLevel ParseLogLevel(string level)
        {
            ChannelLoggerLevel logLevel = ChannelLoggerLevel.Error;
            foreach(var v in Enum.GetValues(typeof(ChannelLoggerLevel)))
            {
                if(v.ToString() == level)
                {
                    logLevel = (ChannelLoggerLevel) v;
                }
            }
            return logLevel;
        }

        /// <summary>
        /// Sets a tag to an absolute value by passing Tag the difference from its current value: a
        /// tag at 3 set to 10 is tagged with 7, and set to 1 with -2. The result is saved at once.
        /// </summary>
        private void UnsafeSetTagValue(UserService userService, UserTag userTag, int value)
        {
            var currentValue = userService.GetTagValue(userTag);
            var deltaToLead = value - currentValue;
            userService.Tag(userTag, deltaToLead);
            userService.Save();
        }

        /// <summary>
        /// Builds the reply dictionary for a cheat request, choosing the response type by command
        /// and copying result and resultMessage into every shape. Commands not matched below get
        /// the generic response, which carries only those two values.
        /// </summary>
        public IDictionary<string, object> HandleRequest(AutomationCheatRequest request, string result = "Pass", string resultMessage = "")
        {
            IDictionary<string, object> cheatResponse;
            if (request.Command == AutomationCheatCommandType.DeviceInfo)
            {
                var jsonGameObjectResponse = new AutomationGetGameHierarchyResponseContainer(new AutomationGetGameHierarchyResponse(AutomationRequestType.Cheat));
                jsonGameObjectResponse.ResponseMessage.Result = result;
                jsonGameObjectResponse.ResponseMessage.ResultMessage = resultMessage;
                jsonGameObjectResponse.ResponseMessage.JsonGameObjectList = new List<AutomationJsonGameObject>();
                jsonGameObjectResponse.ResponseMessage.JsonGameObjectList.Add(GetDeviceInfo());
                cheatResponse = AutomationObjectParser.ToJsonDictionary(jsonGameObjectResponse);
            }
            else if (request.Command == AutomationCheatCommandType.GameDebugInfo)
            {
                // The nested initializer sets fields on the ResponseMessage object the constructor
                // already stored rather than replacing it; GameInfo carries the animation queue
                // text.
                cheatResponse = AutomationObjectParser.ToJsonDictionary(new AutomationCheatGameInfoResponseContainer(new AutomationCheatGameInfoResponse()){ResponseMessage = {Result = result, ResultMessage = resultMessage, GameInfo = GetGameDebugInfo() }});
            }            
            else if (request.Command == AutomationCheatCommandType.GetRandomSeed)
            {
                // GameInfo becomes text such as "Random Seed: 12345", built from the seed held in
                // GameConfig.
                cheatResponse = AutomationObjectParser.ToJsonDictionary(new AutomationCheatGameInfoResponseContainer(new AutomationCheatGameInfoResponse()) {ResponseMessage = {Result = result, ResultMessage = resultMessage, GameInfo = "Random Seed: " + InjectionBinder.GetInstance<GameConfig>().RngSeed.ToString() } });
            }
            else if (request.Command == AutomationCheatCommandType.GetBundlesUsed)
            {
                var geo = new AutomationCheatGameInfoResponseContainer(new AutomationCheatGameInfoResponse());
                geo.ResponseMessage.Result = result;
                geo.ResponseMessage.ResultMessage = resultMessage;
                // Used bundle names are joined one per line; an empty set gives an empty string.
                HashSet<string> bundles = AssetBundleHeap.BundlesUsed;
                geo.ResponseMessage.GameInfo = string.Join("\n", bundles.ToArray());
                cheatResponse = AutomationObjectParser.ToJsonDictionary(geo);
            }
            else if (request.Command == AutomationCheatCommandType.StopContinuousScreenshots)            
            {
                var screenshotContainer =
                new AutomationScreenshotResponseContainer(new AutomationScreenshotResponse(AutomationRequestType.Cheat));
                screenshotContainer.ResponseMessage.Result = result;
                screenshotContainer.ResponseMessage.ResultMessage = resultMessage;
                // The Screenshot field carries the number of captured screenshots as text, such as
                // "12", or null when the list is null or empty.
                screenshotContainer.ResponseMessage.Screenshot = AutomationCheatContinuousScreenshotBehavior.Screenshots != null && AutomationCheatContinuousScreenshotBehavior.Screenshots.Count > 0 ? AutomationCheatContinuousScreenshotBehavior.Screenshots.Count.ToString() : null;
                cheatResponse = AutomationObjectParser.ToJsonDictionary(screenshotContainer);
            }
            else
            {
                var cheatResponseContainer =
                new AutomationResponseContainerGeneric(new AutomationResponseMessageGeneric(AutomationRequestType.Cheat));
                cheatResponseContainer.ResponseMessage.Result = result;
                cheatResponseContainer.ResponseMessage.ResultMessage = resultMessage;                
                cheatResponse = AutomationObjectParser.ToJsonDictionary(cheatResponseContainer);
            }
            return cheatResponse;
        }

        /// <summary>
        /// Returns the text of the effect animation queue from the scene's base context, or an
        /// empty string when the context or the queue is missing.
        /// </summary>
        private string GetGameDebugInfo()
        {
            var gameInfo = string.Empty;
            BaseContext baseContext = AutomationGameObjectUtils.GetBaseContext();
            if (baseContext != null)
            {
                EffectAnimationQueue animationQueue = baseContext.injectionBinder.GetInstance<EffectAnimationQueue>();
                if (animationQueue != null)
                {
                    gameInfo = animationQueue.ToString();
                }
            }
            return gameInfo;
        }

        /// <summary>
        /// Builds a root node named DeviceInfo whose children are name/value pairs read from
        /// Unity's Screen and SystemInfo, such as ScreenSize "1080X1920". The last child is the
        /// build version, which is empty when the provider comes back null.
        /// </summary>
        private AutomationJsonGameObject GetDeviceInfo()
        {
            var rootJsonGameObject = new AutomationJsonGameObject("DeviceInfo", string.Empty);
            List<AutomationJsonGameObject> gameObjectProperties = new List<AutomationJsonGameObject>();
            // ScreenSize
            gameObjectProperties.Add(new AutomationJsonGameObject("ScreenSize", Screen.width + "X" + Screen.height));
            // ScreenOrientation
            gameObjectProperties.Add(new AutomationJsonGameObject("ScreenOrientation", Screen.orientation.ToString()));
            // OperatingSystem
            gameObjectProperties.Add(new AutomationJsonGameObject("OperatingSystem", SystemInfo.operatingSystem));
            // MemorySize
            gameObjectProperties.Add(new AutomationJsonGameObject("MemorySize", SystemInfo.systemMemorySize.ToString()));
            // DeviceName
            gameObjectProperties.Add(new AutomationJsonGameObject("DeviceName", SystemInfo.deviceName));
            // DeviceModel
            gameObjectProperties.Add(new AutomationJsonGameObject("DeviceModel", SystemInfo.deviceModel));
            // DeviceType
            gameObjectProperties.Add(new AutomationJsonGameObject("DeviceType", SystemInfo.deviceType.ToString()));
            //BuildVersion
            BuildInfoProvider buildInfoProvider = InjectionBinder.GetInstance<BuildInfoProvider>();
            string buildVersion = buildInfoProvider != null ? buildInfoProvider.GetBuildVersion() : string.Empty;
            gameObjectProperties.Add(new AutomationJsonGameObject("BuildVersion", buildVersion));

            rootJsonGameObject.Children = gameObjectProperties;

            return rootJsonGameObject;
        }

        /// <summary>
        /// Marks progression nodes as won in the order GetAllProgressionNodes returns them, stops
        /// at the first node of the named progression whose index reaches the target, then saves
        /// once. Every node before the stop is recorded, including nodes of other progressions: for
        /// "B:2" with order A0, A1, B0, B1, B2, wins go to A0, A1, B0 and B1. If the name never
        /// matches, every node is recorded.
        /// </summary>
        private void JumpToNode(PvEProgressTracker progressTracker, ProgressionUtility progressionUtil, string progressionName, int? nodeNum)
        {
            // Get the node number to jump to from the parameter given if it's given
            int nodeToSaveAt = nodeNum ?? 0;
            // A missing node number means 0, and a negative one is raised to 0. With 0, the loop
            // stops at the first node of the named progression whose index is 0 or more.
            nodeToSaveAt = nodeToSaveAt < 0 ? 0 : nodeToSaveAt;

            // get all nodes
            // loop through first (index) nodes in progression and save as won if node number is less than the node we want to land on
            foreach (var progressionNode in progressionUtil.GetAllProgressionNodes())
            {
                // must be the right progression and the node must be less than the node we're jumping to
                if (progressionNode.ProgressionName.Equals(progressionName) && progressionNode.NodeIndex >= nodeToSaveAt)
                {
                    break;
                }

                progressTracker.RecordWin(progressionNode.ProgressionId, progressionNode.NodeIndex);
            }

            // save json
            progressTracker.Save();
        }
    }
}
