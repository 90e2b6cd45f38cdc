/*
 * Keeps the client's list of active quests in ClientQuestHolder.Quests in step with local
 * progress, feature-unlock rules and the quest server. LoadAvailableQuestsAndSync rebuilds the
 * list from saved progress and feature-unlock quests, then GetActiveQuestsFromServer asks the
 * server for awarded quests. The reply goes through OnAwardedQuestsReceived, which merges new
 * quests, drops ones the server no longer lists, sorts the list and schedules a coroutine that
 * polls the server again when the next quest is due. Refresh, redeem and debug-cheat calls post to
 * the same server and feed their replies through the same handlers. Redemption handlers clear
 * progress, send metrics and remove the quest from the shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Game;
using BravoNor.Draper;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using UnityEngine;

namespace BravoNor.Quests
{
    /// <summary>
    /// Mutates the shared ClientQuestHolder.Quests list directly, so every change here is seen by
    /// any other code holding that list.
    /// </summary>
    public class QuestProviderImpl : QuestProvider
    {
        public const string QUEST_DATA_PATH = "Quests/";
        /// <summary>
        /// Hours added to the current time to stand in for a NextAvailable value from the server
        /// that is not in the future.
        /// </summary>
        public const int FAKE_HOUR_DELAY = 3;
        /// <summary>
        /// Minutes to wait before polling the server again after a failed get-active-quests call.
        /// </summary>
        public const int RETRY_DELAY_MINS = 5;
        public const string REFRESH_TIME_LIMIT_PROPERTY_NAME = "RefreshTimeLimit";
        /// <summary>
        /// Fallback refresh cooldown in hours, used when the remote property named above supplies
        /// no value.
        /// </summary>
        public const int DEFAULT_REFRESH_TIME_LIMIT = 20;
        public const string REFRESH_QUEST_ENDPOINT = "v1/quest/{0}/refresh";
        /// <summary>
        /// Hero-chain status string that marks a chain as finished; it is compared exactly.
        /// </summary>
        public const string SERVER_QUEST_CHAIN_COMPLETED_TEXT = "Completed";

        /// <summary>
        /// Each dependency has a public setter for injection and a private getter, so only this
        /// class reads them.
        /// </summary>
        [Inject]
        public QuestDataService QuestDataService
        {
            private get;
            set;
        }

        [Inject]
        public QuestRefreshTimeKeeper QuestRefreshTimeKeeper
        {
            private get;
            set;
        }

        [Inject]
        public HeroesQuestSettings HeroesQuestSettings
        {
            private get;
            set;
        }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils
        {
            private get;
            set;
        }

        [Inject]
        public QuestProgressUtils QuestProgressUtils
        {
            private get;
            set;
        }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils
        {
            private get;
            set;
        }

        [Inject]
        public UserService UserService
        {
            private get;
            set;
        }

        [Inject]
        public QuestProgressProvider QuestProgressProvider
        {
            private get;
            set;
        }

        [Inject]
        public DateTimeFactory DateTimeFactory
        {
            private get;
            set;
        }

        [Inject]
        public NewQuestAvailableSignal NewQuestAvailableSignal
        {
            private get;
            set;
        }

        [Inject]
        public QuestAvailabilityUpdatedSignal QuestAvailabilityUpdatedSignal
        {
            private get;
            set;
        }

        [Inject]
        public GetActiveQuestsCompletedSignal GetActiveQuestsCompletedSignal
        {
            private get;
            set;
        }

        [Inject]
        public ServerEnvironment ServerEnvironment
        {
            private get;
            set;
        }

        [Inject]
        public WebRequestProcessor RequestProcessor
        {
            private get;
            set;
        }

        [Inject]
        public WebRequestFactory WebRequestFactory
        {
            private get;
            set;
        }

        [Inject]
        public LocalDataProvider LocalDataProvider
        {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger ChannelLogger
        {
            private get;
            set;
        }

        [Inject]
        public GatsClientInterface GatsClient
        {
            private get;
            set;
        }

        [Inject]
        public DraperAttributesBuilderInterface DraperAttributesBuilder
        {
            private get;
            set;
        }

        [Inject]
        public IRoutineRunner RoutineRunner
        {
            private get;
            set;
        }

        [Inject]
        public QuestWebRedeemer QuestWebRedeemer
        {
            private get;
            set;
        }

        [Inject]
        public SyncQuestProgressSignal SyncQuestProgressSignal
        {
            private get;
            set;
        }

        [Inject]
        public QuestProgressMigrator QuestProgressMigrator
        {
            private get;
            set;
        }

        [Inject]
        public CopernicusQuestMetricsSender CopernicusQuestMetricsSender
        {
            private get;
            set;
        }

        [Inject]
        public ClientQuestHolder ClientQuestHolder
        {
            private get;
            set;
        }

        [Inject]
        public ThrottleLookup ThrottleLookup
        {
            private get;
            set;
        }

        /// <summary>
        /// True from the start of a server refresh until its success or error callback runs.
        /// </summary>
        public bool IsRefreshing
        {
            get;
            private set;
        }

        /// <summary>
        /// Set once a get-active-quests call has been issued and cleared when an awarded-quests
        /// reply is handled.
        /// </summary>
        public bool IsRequesting
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by a failed get-active-quests call and cleared by any awarded-quests reply,
        /// including a null one.
        /// </summary>
        public bool RecentError
        {
            get;
            private set;
        }

        /// <summary>
        /// The pending resync coroutine, kept so that it can be stopped before a new one is
        /// started.
        /// </summary>
        protected System.Collections.IEnumerator ServerResyncCoroutine;

        /// <summary>
        /// Gives up a quest for a new one from the server: it removes the quest locally, stamps the
        /// refresh time, persists it and sends metrics before the server call. The cooldown
        /// therefore starts even if the server request later fails.
        /// </summary>
        public void RefreshQuest(string questId)
        {
            if(!CanRefresh(questId))
            {
                return;
            }

            IsRefreshing = true;
            ClientQuestData questData = GetClientDataFromActiveList(questId);
            // questData is null when the quest is not held, and IndexOf then gives -1, so nothing
            // is removed.
            int questIndex = ClientQuestHolder.Quests.IndexOf(questData);
            if(questIndex >= 0)
            {
                ClientQuestHolder.Quests.RemoveAt(questIndex);
            }
            LocalDataProvider.GetLocalData().LastQuestRefresh = DateTimeFactory.UtcNow();
            LocalDataProvider.PersistLocalData();
            CopernicusQuestMetricsSender.SendQuestMetrics(questId, questData, CopernicusQuestEventType.Refreshed);
            DoServerQuestRefresh(questId);
        }

        private void DoServerQuestRefresh(string questId)
        {
            // The quest id is put into the URL path. For example, id "Q1" yields the base URL plus
            // "v1/quest/Q1/refresh".
            string refreshQuestEndpoint = ServerEnvironment.GetBaseQuestsUrl() + string.Format(REFRESH_QUEST_ENDPOINT, questId);
            // The current game attributes are posted as the body, so the server can pick the
            // replacement quest with them.
            Dictionary<string, string> gameState = DraperAttributesBuilder.BuildCurrentAttributes();

            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<Dictionary<string, string>, AwardedQuests>(
                refreshQuestEndpoint,
                gameState,
                (response) =>
                {
                    // Both callbacks clear IsRefreshing before handling, so a failed refresh does
                    // not leave the flag stuck.
                    IsRefreshing = false;
                    OnAwardedQuestsReceived(response);
                },
                (errorResponse) =>
                {
                    IsRefreshing = false;
                    OnRefreshQuestError(errorResponse, questId);
                });

            // Auth and version headers must be added before Process is called, so that they go out
            // with the request.
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            RequestProcessor.Process(request);
        }

        /// <summary>
        /// Only an invalid-parameter error leads to any action here: the quest's local progress is
        /// cleared and saved. Every other error code is ignored.
        /// </summary>
        private void OnRefreshQuestError(ServerErrorResponseDto errorResponse, string questId)
        {
            if(errorResponse.ErrorCode == ServerErrorResponseDto.ErrorCodes.INVALID_PARAMETER)
            {
                ChannelLogger.LogWarning("QUESTS", "Invalid parameter. Clearing progress for quest " + questId + ".");
                QuestProgressProvider.ClearProgress(questId);
                QuestProgressProvider.PersistPlayerProgress();
            }
        }

        /// <summary>
        /// Asks the server for the quest cap less the feature-unlock quests already held. For
        /// example, a cap of 5 with 2 feature-unlock quests requests 3.
        /// </summary>
        private GetActiveQuestsData CreateGetActiveQuestsData()
        {
            GetActiveQuestsData state = new GetActiveQuestsData
            {
                maxQuests = HeroesQuestSettings.GetMaxActiveQuests() - GetNumberOfActiveFeatureUnlockQuests(),
                gameState = DraperAttributesBuilder.BuildCurrentAttributes()
            };
            return state;
        }

        private int GetNumberOfActiveFeatureUnlockQuests()
        {
            List<ClientQuestData> availableQuests = ClientQuestHolder.Quests;
            // Counts by quest id only, over the current contents of ClientQuestHolder.Quests.
            return availableQuests.Count(q => QuestDefinitionUtils.IsFeatureUnlockQuest(q.Id));
        }

        /// <summary>
        /// Adds each feature-unlock quest that is not yet complete, or refreshes its progress if it
        /// is already held. Progress is persisted once at the end, and only when at least one quest
        /// was not complete.
        /// </summary>
        private void EnqueueFeatureUnlockQuests(IEnumerable<string> quests)
        {
            bool anyQuestAdded = false;
            foreach(string quest in quests)
            {
                QuestProgression.ProgressionState progressionState = QuestProgressUtils.GetUpdatedProgressionState(quest);
                if(progressionState == QuestProgression.ProgressionState.QUEST_COMPLETE)
                {
                    continue;
                }

                anyQuestAdded = true;
                ClientQuestData data = new ClientQuestData
                {
                    Id = quest,
                    LinearProgression = true,
                    QuestType = QuestType.FeatureUnlock,
                    UtcStartTime = DateTimeFactory.UtcNow()
                };
                UpdateAvailableFeatureUnlockQuest(data, quest);
            }

            if(anyQuestAdded)
            {
                QuestProgressProvider.PersistPlayerProgress();
            }
        }

        public void DebugCheatQueueFeatureUnlockQuest(string questId)
        {
            EnqueueFeatureUnlockQuests(new List<string> { questId });
        }

        /// <summary>
        /// Returns a new list of ids, so callers can iterate it while redemption handlers remove
        /// entries from the holder.
        /// </summary>
        public List<string> GetActiveQuests()
        {
            List<string> activeQuestIds = new List<string>();
            foreach(ClientQuestData questData in ClientQuestHolder.Quests)
            {
                activeQuestIds.Add(questData.Id);
            }
            return activeQuestIds;
        }

        /// <summary>
        /// Both conditions must hold: the cooldown has passed, and the quest is either not held or
        /// is a random quest. With the default limit of 20, a refresh 19 hours ago gives false and
        /// one 21 hours ago passes the time check.
        /// </summary>
        public bool CanRefresh(string questId)
        {
            TimeSpan delta = DateTimeFactory.UtcNow() - LocalDataProvider.GetLocalData().LastQuestRefresh;
            int refreshTimeLimit = GatsClient.GetIntegerProperty(REFRESH_TIME_LIMIT_PROPERTY_NAME, DEFAULT_REFRESH_TIME_LIMIT);

            bool refreshTimeGatsSetting = delta.TotalHours >= refreshTimeLimit;
            // A quest id that is not in the active list passes this check, so refreshing an
            // unknown id is allowed once the cooldown is over.
            return refreshTimeGatsSetting && (GetClientDataFromActiveList(questId) == null || GetClientDataFromActiveList(questId).IsRandomQuest());
        }

        /// <summary>
        /// Order matters here: linear migration runs first, then saved progress is loaded, then
        /// feature-unlock migration, then the list is filtered and rebuilt, and only then is the
        /// server asked. If the plant HQ is locked, the sync reports success without touching
        /// quests.
        /// </summary>
        public void LoadAvailableQuestsAndSync (SyncRequest syncRequest)
        {
            QuestProgressMigrator.MigrateLinearQuests();
            if (!FeatureUnlockUtils.IsPlantHqUnlocked())
            {
                syncRequest.OnCompletion(true);
                return;
            }

            List<ClientQuestData> localQuests = LoadInProgressQuests();
            QuestProgressMigrator.MigrateFeatureUnlockQuests();
            // Hero-chain completion comes from local data, which StoreHeroChainCompletionState
            // fills from earlier server replies.
            ClientQuestHolder.SetCompletedHeroChains(LocalDataProvider.GetLocalData().CompletedHeroChains);

            List<string> featureUnlockAvailableQuests = FeatureUnlockUtils.GetFeatureUnlockAvailableQuests();
            RemoveInactiveLocalFeatureUnlockQuests(localQuests, featureUnlockAvailableQuests);
            AddLocalQuestsToAvailableQuests(localQuests, featureUnlockAvailableQuests);
            GetActiveQuestsFromServer(syncRequest);
        }

        /// <summary>
        /// Gathers every saved progression that is not complete. Deprecated ones are also sent for
        /// redemption but are still returned. Complete ones are sent for redemption and left out.
        /// Redemption failures are ignored in both cases.
        /// </summary>
        private List<ClientQuestData> LoadInProgressQuests()
        {
            List<ClientQuestData> localQuests = new List<ClientQuestData>();
            QuestProgress progress = QuestProgressProvider.GetAllPlayerProgress();
            foreach (QuestProgression progression in progress.Progression)
            {
                string questId = progression.QuestData.Id;
                if (QuestProgressUtils.GetUpdatedProgressionState(questId) != QuestProgression.ProgressionState.QUEST_COMPLETE)
                {
                    if (IsDeprecatedQuest(progression.QuestData))
                    {
                        QuestWebRedeemer.RedeemQuest(questId,
                            HandleServerQuestRedeemed,
                            (doNothingOnFail) => { });
                    }

                    localQuests.Add(progression.QuestData);
                }
                else { // Hack to prevent isser from missing a complete quest.
                    QuestWebRedeemer.RedeemQuest(questId,
                            HandleServerQuestRedeemed,
                            (doNothingOnFail) =>{ });
                }
            }

            return localQuests;
        }

        private void RemoveInactiveLocalFeatureUnlockQuests(List<ClientQuestData> localQuests, List<string> activeFeatureUnlockQuests)
        {
            // Iterates backwards so that RemoveAt does not shift entries that are still to be
            // visited.
            for (int i = localQuests.Count - 1; i >= 0; i--)
            {
                string questId = localQuests[i].Id;

                // Only feature-unlock quests that are no longer available are dropped, and their
                // progress is cleared too. Other quest types are left for the server reply to
                // decide.
                if(!activeFeatureUnlockQuests.Contains(questId) && QuestDefinitionUtils.IsFeatureUnlockQuest(questId))
                {
                    QuestProgressProvider.ClearProgress(questId);
                    localQuests.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Replaces the holder's contents in full, so any quest not in localQuestProgress or the
        /// feature-unlock list is gone after this. The availability signal fires before the sort,
        /// so listeners see the unsorted order.
        /// </summary>
        private void AddLocalQuestsToAvailableQuests(IEnumerable<ClientQuestData> localQuestProgress, IEnumerable<string> activeFeatureUnlockQuests)
        {
            ClientQuestHolder.Quests.Clear();
            ClientQuestHolder.Quests.AddRange(localQuestProgress);
            EnqueueFeatureUnlockQuests(activeFeatureUnlockQuests);
            QuestAvailabilityUpdatedSignal.Dispatch();
            MyBadSort(ClientQuestHolder.Quests, CompareQuests);
        }

        /// <summary>
        /// When the remote toggle is off, the sync completes as a failure, and no resync is
        /// scheduled from here.
        /// </summary>
        public void GetActiveQuestsFromServer(SyncRequest syncRequest)
        {
            if (!ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.GetActiveQuests))
            {
                syncRequest.OnCompletion(false);
                return;
            }

            GetActiveQuestsData getQuestsState = CreateGetActiveQuestsData();

            // Both callbacks carry the caller's syncRequest, so it is completed either through the
            // progress-sync signal or directly on error.
            QuestWebRedeemer.GetActiveQuests(getQuestsState,
                awardedQuests => OnAwardedQuestsReceivedFromGetQuests(awardedQuests, syncRequest),
                awardedQuests => OnGetQuestsError(awardedQuests, syncRequest)
            );

            IsRequesting = true;
        }

        /// <summary>
        /// Debug call that asks the server to assign a quest, passing the current wait as whole
        /// minutes. For example, 90.7 minutes is sent as 90. Errors are ignored.
        /// </summary>
        public void DebugCheatAssignQuest(string questId)
        {
            string refreshQuestEndpoint = ServerEnvironment.GetBaseQuestsUrl() + string.Format("v1/cheat?questId={0}&minutesTillNext={1}", questId, (int) QuestRefreshTimeKeeper.NextQuestTime().TotalMinutes);

            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<AwardedQuests>(
                refreshQuestEndpoint,
                OnAwardedQuestsReceived,
                (errorResponse) =>
                {
                });

            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            RequestProcessor.Process(request);
        }

        /// <summary>
        /// Debug call that sets the server's next-quest delay, then handles the reply like a normal
        /// awarded-quests response.
        /// </summary>
        public void DebugCheatSetNextAvailableMinutes(int minutesTillNext, Action<ServerErrorResponseDto> onErrorAction)
        {
            string refreshQuestEndpoint = ServerEnvironment.GetBaseQuestsUrl() + string.Format("v1/cheat?minutesTillNext={0}", minutesTillNext);

            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<AwardedQuests>(
                refreshQuestEndpoint,
                OnAwardedQuestsReceived,
               onErrorAction
            );

            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            RequestProcessor.Process(request);
        }

        public void DebugCheatEnableRefresh()
        {
            int refreshTimeLimit = GatsClient.GetIntegerProperty(REFRESH_TIME_LIMIT_PROPERTY_NAME, DEFAULT_REFRESH_TIME_LIMIT);
            // Backdates the last refresh by exactly the limit, so that CanRefresh's
            // greater-or-equal check passes at once.
            LocalDataProvider.GetLocalData().LastQuestRefresh = DateTimeFactory.UtcNow().AddHours(-refreshTimeLimit);
            LocalDataProvider.PersistLocalData();
        }

        /// <summary>
        /// Quests are merged before SyncQuestProgressSignal is dispatched, so progress sync sees
        /// the updated list.
        /// </summary>
        public void OnAwardedQuestsReceivedFromGetQuests(AwardedQuests quests, SyncRequest syncRequest)
        {
            OnAwardedQuestsReceived(quests);
            SyncQuestProgressSignal.Dispatch(syncRequest);
        }

        /// <summary>
        /// A null reply is logged and ends here with no resync scheduled. Otherwise the next poll
        /// is timed from the refresh time that HandleAwardedQuests has just set.
        /// </summary>
        public void OnAwardedQuestsReceived(AwardedQuests quests)
        {
            RecentError = false;
            if (quests == null)
            {
                ChannelLogger.LogError("QUESTS", "Recieved invalid AwardedQuests response from server.");
                return;
            }

            HandleAwardedQuests(quests);

            float timeToNextQuest = (float) QuestRefreshTimeKeeper.NextQuestTime().TotalSeconds;
            ScheduleResync(timeToNextQuest);
        }

        /// <summary>
        /// Steps run in this order: merge new quests, record completed hero chains, remove quests
        /// the server no longer lists, then sort in place, so that anyone holding the same list
        /// sees the order.
        /// </summary>
        private void HandleAwardedQuests(AwardedQuests quests)
        {
            CreateQuestsFromServerResponse(quests);
            StoreHeroChainCompletionState(quests.Chains);
            RemoveInactiveQuests(ClientQuestHolder.Quests, quests);

            // VERY IMPORTANT that this mutates the actual array
            MyBadSort(ClientQuestHolder.Quests, CompareQuests);
            PrintAvailableQuests();

            long nextAvailableLong = quests.NextAvailable;
            // A NextAvailable that is now or in the past is replaced by now plus three hours.
            // Without this, the resync would fire at once and could poll in a loop.
            if (nextAvailableLong - DateTimeUtils.ToEpochTimeMillis(DateTimeFactory.UtcNow()) <= 0)
            {
                ChannelLogger.LogWarning("QUESTS", "Recieved quests.NextAvailable time that is in the past.");
                quests.NextAvailable = (long)DateTimeUtils.ToEpochTimeMillis(DateTimeFactory.UtcNow().AddHours(FAKE_HOUR_DELAY));
            }

            QuestRefreshTimeKeeper.SetRefreshTime(quests.NextAvailable);
            IsRequesting = false;
            QuestAvailabilityUpdatedSignal.Dispatch();
            GetActiveQuestsCompletedSignal.Dispatch();
        }

        /// <summary>
        /// Server quests whose id is in the linear progression become Linear, and all others become
        /// Random. For hero chains, only those with an active quest add anything.
        /// </summary>
        private void CreateQuestsFromServerResponse(AwardedQuests quests)
        {
            foreach (var kvp in quests.Quests)
            {
                IndividualQuest dailyQuest = kvp;
                bool isFeatureUnlockQuest = QuestDefinitionUtils.IsInLinearProgression(dailyQuest.Id);
                ProcessIndividualQuest(dailyQuest, isFeatureUnlockQuest? QuestType.Linear : QuestType.Random);
            }

            foreach(var kvp in quests.Chains)
            {
                string heroId = kvp.Key;
                IndividualQuest quest = kvp.Value.Active;
                if (quest != null)
                {
                    ProcessHeroQuest(quest, heroId);
                }
            }
        }

        /// <summary>
        /// Adds every hero whose chain status is "Completed" to local data, pushes the set to
        /// ClientQuestHolder and persists it, even when nothing was added.
        /// </summary>
        private void StoreHeroChainCompletionState(Dictionary<string, HeroQuestChain> heroChains)
        {
            foreach(var kvp in heroChains)
            {
                string heroId = kvp.Key;
                string chainStatus = kvp.Value.Status;

                if(chainStatus == SERVER_QUEST_CHAIN_COMPLETED_TEXT)
                {
                    LocalDataProvider.GetLocalData().CompletedHeroChains.Add(heroId);
                }
            }
            ClientQuestHolder.SetCompletedHeroChains(LocalDataProvider.GetLocalData().CompletedHeroChains);
            LocalDataProvider.PersistLocalData();
        }

        /// <summary>
        /// A quest id with no local definition is not added, and a server refresh of that quest is
        /// requested instead. The refresh callbacks set IsRefreshing to false even though it was
        /// not set here.
        /// </summary>
        private void ProcessIndividualQuest(IndividualQuest dailyQuest, QuestType questType)
        {
            if (QuestDataService.Exists(dailyQuest.Id))
            {
                ClientQuestData questData = CreateClientQuest(dailyQuest, questType);

                if (QuestIsNew(questData))
                {
                    AddQuest(questData);
                }
            }
            else
            {
                ChannelLogger.LogWarning("QUESTS", "Attempting to refresh unknown quest: " + dailyQuest.Id);
                DoServerQuestRefresh(dailyQuest.Id);
            }
        }

        private void ProcessHeroQuest(IndividualQuest dailyQuest, string heroId)
        {
            ClientQuestData questData = CreateClientQuest(dailyQuest, QuestType.Hero);
            questData.AssociatedHeroId = heroId;

            if (QuestIsNew(questData))
            {
                AddQuest(questData);
            }
        }

        /// <summary>
        /// Every non-Random type is marked as linear progression, hero quests included. The start
        /// time is the moment of receipt, not a time sent by the server.
        /// </summary>
        private ClientQuestData CreateClientQuest(IndividualQuest dailyQuest, QuestType questType)
        {
            ClientQuestData data = new ClientQuestData
            {
                Claim = dailyQuest.ClaimToken,
                Reward = dailyQuest.Rewards.gems,
                Rewards = dailyQuest.Rewards,
                Id = dailyQuest.Id,
                LinearProgression = questType != QuestType.Random,
                QuestType = questType,
                UtcStartTime = DateTimeFactory.UtcNow()
            };

            return data;
        }

        /// <summary>
        /// Clears progress for, and removes, any held quest that is missing from the reply, except
        /// feature-unlock quests, which the client manages. Walking backwards keeps the indexes
        /// valid during RemoveAt.
        /// </summary>
        private void RemoveInactiveQuests(List<ClientQuestData> availableQuests, AwardedQuests quests)
        {
            // Remove Old Quests
            for (int i = availableQuests.Count - 1; i >= 0; i--)
            {
                string availableQuestId = availableQuests[i].Id;
                if (!IsQuestActive(quests, availableQuestId) && !QuestDefinitionUtils.IsFeatureUnlockQuest(availableQuestId))
                {
                    QuestProgressProvider.ClearProgress(availableQuestId);
                    availableQuests.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// A quest is active if it is in the flat quest list or is the active quest of any hero
        /// chain.
        /// </summary>
        private bool IsQuestActive(AwardedQuests quests, string questId)
        {
            for (int j = 0; j < quests.Quests.Count; j++)
            {
                if (quests.Quests[j].Id == questId)
                {
                    return true;
                }
            }

            foreach(var kvp in quests.Chains)
            {
                HeroQuestChain chain = kvp.Value;
                if (chain.Active != null && chain.Active.Id == questId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fails the sync, then sets the refresh time to five minutes from now and schedules a
        /// resync for that moment, so the client retries after about 300 seconds.
        /// </summary>
        public void OnGetQuestsError(ServerErrorResponseDto errorResponse, SyncRequest syncRequest)
        {
            RecentError = true;
            syncRequest.OnCompletion(false);
            ChannelLogger.LogError("QUESTS", "Error getting active quests: " + errorResponse.ErrorCode + ": " + errorResponse.ErrorDetail);

            long nextAvailableLong = (long)DateTimeUtils.ToEpochTimeMillis(DateTimeFactory.UtcNow().AddMinutes(RETRY_DELAY_MINS));
            QuestRefreshTimeKeeper.SetRefreshTime(nextAvailableLong);
            float timeToNextQuest = (float)QuestRefreshTimeKeeper.NextQuestTime().TotalSeconds;
            ScheduleResync(timeToNextQuest);
        }

        /// <summary>
        /// Stops the stored coroutine if there is one. The field is not cleared afterwards.
        /// </summary>
        public void HaltScheduledResync()
        {
            if(ServerResyncCoroutine != null)
            {
                RoutineRunner.StopCoroutine(ServerResyncCoroutine);
            }
        }

        /// <summary>
        /// Stopping first means this class keeps at most one pending resync coroutine at a time.
        /// </summary>
        private void ScheduleResync(float secsToWait)
        {
            HaltScheduledResync();
            ServerResyncCoroutine = WaitAndResync(secsToWait);
            RoutineRunner.StartCoroutine(ServerResyncCoroutine);
        }

        /// <summary>
        /// Rechecks the clock once a second against a fixed target instead of waiting once, so the
        /// wait follows DateTimeFactory's time. A non-positive wait skips the loop and syncs at
        /// once.
        /// </summary>
        private System.Collections.IEnumerator WaitAndResync(float secondsToWait)
        {
            DateTime startTime = DateTimeFactory.UtcNow();
            DateTime targetDateTime = startTime.AddSeconds(secondsToWait);
            TimeSpan timeLeft = targetDateTime.Subtract(DateTimeFactory.UtcNow());

            while (timeLeft > TimeSpan.Zero)
            {
                yield return new WaitForSeconds(1);
                timeLeft = targetDateTime.Subtract(DateTimeFactory.UtcNow());
            }

            // The timed resync has no caller waiting on it, so an IsolatedSyncRequest that ignores
            // completion is used.
            GetActiveQuestsFromServer(new IsolatedSyncRequest { LevelRequired = SyncLevelRequired.AlwaysTry });
        }


        /// <summary>
        /// A sync request whose completion callback does nothing. It is used where no caller waits
        /// on the result.
        /// </summary>
        public class IsolatedSyncRequest : SyncRequest
        {
            public override void OnCompletion(bool success)
            {
            }
        }

        /// <summary>
        /// Sorts in place by repeated passes that swap neighbours whose order the comparer rejects,
        /// until a pass makes no swap. Working on the passed list, not a copy, is what lets
        /// ClientQuestHolder.Quests itself be reordered.
        /// </summary>
        private void MyBadSort(List<ClientQuestData> list, Comparison<ClientQuestData> comparer)
        {
            bool sorted;
            do
            {
                sorted = true;
                for(int i = 0; i < list.Count - 1; i++)
                {
                    ClientQuestData a = list[i];
                    ClientQuestData b = list[i + 1];
                    if(comparer(a, b) > 0)
                    {
                        sorted = false;
                        list[i + 1] = a;
                        list[i] = b;
                    }
                }
            } while (!sorted);
        }

        /// <summary>
        /// Puts non-random quests before random ones. Within the same group, an id starting with
        /// "F" on the left gives -1 and one on the right gives 1, and anything else gives 0. Two
        /// ids that both start with "F" give -1, so the sort never swaps them.
        /// </summary>
        private int CompareQuests(ClientQuestData quest1, ClientQuestData quest2)
        {
            if (!quest1.IsRandomQuest() && quest2.IsRandomQuest())
            {
                return -1;
            }

            if (quest1.IsRandomQuest() && !quest2.IsRandomQuest())
            {
                return 1;
            }

            if (quest1.Id.StartsWith("F"))
            {
                return -1;
            }

            if (quest2.Id.StartsWith("F"))
            {
                return 1;
            }

            return 0;
        }

        private void PrintAvailableQuests()
        {
            // The builder method is passed as a method rather than as a finished string, so
            // building the text is left to the logger.
            ChannelLogger.LogVerbose("QUESTS",
                GenerateDebugStringForAvailableQuests);
        }

        private string GenerateDebugStringForAvailableQuests()
        {
            List<ClientQuestData> availableQuests = ClientQuestHolder.Quests;
            // Produces text such as "Available (2):A(Linear,STATE), B(Random,STATE)", with a
            // separator only between entries.
            StringBuilder sb = new StringBuilder("Available (").Append(availableQuests.Count).Append("):");
            for (int i = 0; i < availableQuests.Count; i++)
            {
                ClientQuestData q = availableQuests[i];
                sb.Append(q.Id)
                    .Append("(")
                    .Append(q.QuestType)
                    .Append(",")
                    .Append(QuestProgressUtils.GetUpdatedProgressionState(q.Id))
                    .Append(")");
                if (i < availableQuests.Count - 1)
                {
                    sb.Append(", ");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// A new quest is added. For one already held, local feature-unlock progress is reset. In
        /// both cases progress is then recorded from the user's incomplete-quest tag value.
        /// </summary>
        private void UpdateAvailableFeatureUnlockQuest(ClientQuestData data, string quest)
        {
            if(QuestIsNew(data))
            {
                AddQuest(data);
            } else { //Rediscover any lost progress
                QuestProgressProvider.ResetLocalFeatureUnlockProgress(quest);
            }
            // terrible thing to do here, but we can't redeem it until the tooltip has shown
            int questValue = UserService.GetTagValue(DynamicTagType.IncompleteQuest, quest);
            QuestProgressProvider.RecordPlayerProgress(quest, "FeatureUnlock", questValue);
        }

        /// <summary>
        /// A quest counts as new by id alone; a quest with the same id but different data is
        /// treated as already present.
        /// </summary>
        private bool QuestIsNew(ClientQuestData data)
        {
            return ClientQuestHolder.Quests.Find((q) => q.Id == data.Id) == null;
        }

        /// <summary>
        /// Adds the quest to the holder and creates its progression before the new-quest signal, so
        /// listeners can find both. Issued metrics are sent last.
        /// </summary>
        private void AddQuest(ClientQuestData data)
        {
            ClientQuestHolder.Quests.Add(data);
            QuestProgressProvider.CreateQuestProgression(data);
            NewQuestAvailableSignal.Dispatch(data.Id);
            CopernicusQuestMetricsSender.SendQuestMetrics(data.Id, data, CopernicusQuestEventType.Issued);
        }

        /// <summary>
        /// Non-linear quests are never deprecated. A linear quest is deprecated when there is no
        /// active local progression or when its id is not in the linear progression.
        /// </summary>
        public virtual bool IsDeprecatedQuest(ClientQuestData questData)
        {
            
            if (QuestDefinitionUtils.GetAccurateQuestType(questData) != QuestType.Linear)
            {
                return false;
            }

            LinearQuestProgression progression = HeroesQuestSettings.GetActiveLocalQuestProgression();
            if(progression == null)
            {
                return true;
            }

            return !QuestDefinitionUtils.IsInLinearProgression(questData.Id);
        }

        /// <summary>
        /// Returns an empty QuestReward for a quest that is not in the active list, never null.
        /// </summary>
        public QuestReward GetQuestReward(string questId)
        {
            ClientQuestData data = GetClientDataFromActiveList(questId);

            if (data != null)
            {
                return QuestRewardUtils.PullQuestRewardFromClientQuestData(data);
            }

            return new QuestReward();
        }

        /// <summary>
        /// Returns true if at least one redemption was started; replies may still fail or arrive
        /// later. It iterates a snapshot of ids, so handlers that remove quests from the holder do
        /// not disturb the loop.
        /// </summary>
        public bool TurnInPendingQuests()
        {
            bool didAnything = false;
            List<string> activeQuestIds = GetActiveQuests();

            // Do non-featureunlock quests first, this way tutorial quests are redeemed before heroquest
            foreach (string activeQuestId in activeQuestIds)
            {
                // This pass skips feature-unlock quests, and the second pass handles only them.
                if (QuestDefinitionUtils.IsFeatureUnlockQuest(activeQuestId))
                {
                    continue;
                }

                if (RedeemQuest(activeQuestId))
                {
                    didAnything = true;
                }
            }

            foreach (string activeQuestId in activeQuestIds)
            {
                if (!QuestDefinitionUtils.IsFeatureUnlockQuest(activeQuestId))
                {
                    continue;
                }

                if (RedeemQuest(activeQuestId))
                {
                    didAnything = true;
                }
            }
            return didAnything;
        }

        /// <summary>
        /// Acts only on a held quest whose state is READY_FOR_TURN_IN. The true result means a
        /// request was issued, not that it succeeded.
        /// </summary>
        public bool RedeemQuest(string questId)
        {
            QuestProgression.ProgressionState progressionState = QuestProgressUtils.GetUpdatedProgressionState(questId);
            ChannelLogger.LogVerbose("QUESTS", string.Format("Attempting to turn in {0}. Status: {1}", questId, progressionState));
            ClientQuestData data = GetClientDataFromActiveList(questId);
            if (data != null && progressionState == QuestProgression.ProgressionState.READY_FOR_TURN_IN)
            {
                // Feature-unlock quests are redeemed on the client path. Other quests go to the
                // server, and a server failure is ignored.
                if (QuestDefinitionUtils.IsFeatureUnlockQuest(questId))
                {
                    QuestWebRedeemer.RedeemClientQuest(questId,
                        HandleClientQuestRedeemed);
                } else
                {
                    QuestWebRedeemer.RedeemQuest(questId,
                        HandleServerQuestRedeemed,
                        (doNothingOnFail) => { });
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the common redemption handling first, then records the unlock and queues any
        /// feature-unlock quests that have just become available.
        /// </summary>
        private void HandleClientQuestRedeemed(string questId)
        {
            HandleServerQuestRedeemed(questId);
            FeatureUnlockUtils.RecordFeatureUnlocked(questId);
            EnqueueFeatureUnlockQuests(FeatureUnlockUtils.GetFeatureUnlockAvailableQuests());
        }

        /// <summary>
        /// Progress is cleared and saved even when the quest is no longer held, as happens for
        /// redemptions started while local quests are loaded. Metrics, tags, removal and the signal
        /// need the held quest data.
        /// </summary>
        private void HandleServerQuestRedeemed(string questId)
        {
            QuestProgressProvider.ClearProgress(questId);
            QuestProgressProvider.PersistPlayerProgress();

            ClientQuestData data = GetClientDataFromActiveList(questId);
            if (data == null)
            {
                return;
            }

            // Only linear quests add a completion tag and save the user. The total-completed tag
            // below is applied without a Save call here.
            if (QuestDefinitionUtils.GetAccurateQuestType(data) == QuestType.Linear)
            {
                UserService.Tag(DynamicTagType.LinearQuestCompletions, questId, 1);
                UserService.Save();
            }

            CopernicusQuestMetricsSender.SendGameCurrencyMetrics(data);
            CopernicusQuestMetricsSender.SendQuestMetrics(questId, data, CopernicusQuestEventType.Completed);

            UserService.Tag(UserTag.TotalQuestsCompleted, 1);
            ClientQuestHolder.Quests.Remove(data);
            QuestAvailabilityUpdatedSignal.Dispatch();
        }

        /// <summary>
        /// Matches by id and returns the first match, or null when the quest is not held.
        /// </summary>
        private ClientQuestData GetClientDataFromActiveList(string questId)
        {
            return ClientQuestHolder.Quests.Find((data) => data.Id == questId);
        }
    }
}
