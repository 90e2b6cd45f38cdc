/*
 * Runs quest redemptions and active quest fetches one at a time through a FIFO queue of
 * QuestRedemption items. CurrentRedemption is null when idle. Each item's completion callback must
 * call TriggerNextRequest, or the queue stalls. When the queue drains after a quest redemption,
 * inventory and user data syncs are requested and QuestRedemptionCompletedSignal is dispatched. A
 * failed server redemption is retried by a coroutine five minutes later, at most one pending retry
 * per quest id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using BravoNor.Engine;
using BravoNor.NetworkRequest;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestRedemptionCompletedSignal : Signal
    {
    }

    public class QuestWebRedeemer
    {
        /// <summary>
        /// The quest id fills {0}, so id q7 gives the base quests URL followed by
        /// v1/quest/q7/complete.
        /// </summary>
        public const string REDEEM_QUEST_ENDPOINT = "v1/quest/{0}/complete";
        public const string GET_ACTIVE_QUESTS_ENDPOINT = "v1/getActiveQuests";

        [Inject]
        public ServerEnvironment ServerEnvironment
        {
            private get;
            set;
        }

        [Inject(WebRequestProcessorNamedType.AuthChecked)]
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
        public ChannelLogger ChannelLogger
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
        public ISyncCoordinator ServerSyncCoordinator
        {
            private get;
            set;
        }

        [Inject]
        public QuestRedemptionCompletedSignal QuestRedemptionCompletedSignal
        {
            private get;
            set;
        }

        /// <summary>
        /// Non-null while an item is running, and this is what EnqueueAndTrigger checks before
        /// starting the queue.
        /// </summary>
        private QuestRedemption CurrentRedemption = null;
        /// <summary>
        /// Set only by the two redeem methods, so a queue holding only active quest fetches drains
        /// without syncing or dispatching the signal.
        /// </summary>
        private bool TriggerCompletionActionsWhenDoneProcessing = false;

        private readonly Queue<QuestRedemption> RedemptionQueue = new Queue<QuestRedemption>();

        /// <summary>
        /// Keyed by quest id so a new failure for the same quest can stop the pending retry before
        /// scheduling another.
        /// </summary>
        private readonly Dictionary<String, IEnumerator> RetryCoroutines = new Dictionary<string, IEnumerator>();

        public virtual void GetActiveQuests(GetActiveQuestsData data, Action<AwardedQuests> onAwardedQuestsReceived, Action<ServerErrorResponseDto> onGetQuestsError)
        {
            string url = ServerEnvironment.GetBaseQuestsUrl() + GET_ACTIVE_QUESTS_ENDPOINT;
            // Both the success and the error callback advance the queue after handing the result
            // to the caller.
            WebRequest webRequest = WebRequestFactory.CreateSerializedJsonPostRequest<GetActiveQuestsData, AwardedQuests>(url, data, (awardedQuests) =>
            {
                onAwardedQuestsReceived(awardedQuests);
                TriggerNextRequest();
            }, (errorResponse) =>
            {
                onGetQuestsError(errorResponse);
                TriggerNextRequest();
            });
            WebRequestFactory.AddAuthTokenHeaders(webRequest);
            WebRequestFactory.AddVersionsHeaders(webRequest);
            ChannelLogger.LogVerbose("QUESTS", "Enqueing getActiveQuests call");
            EnqueueAndTrigger(new WebQuestRedemption(RequestProcessor, webRequest));
        }

        public virtual void RedeemQuest(string questId, Action<string> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            // Set before the request is queued, so the completion actions run once the queue
            // empties after this redemption.
            TriggerCompletionActionsWhenDoneProcessing = true;
            string url = String.Format(ServerEnvironment.GetBaseQuestsUrl() + REDEEM_QUEST_ENDPOINT, questId);
            WebRequest webRequest = WebRequestFactory.CreateStringPostRequest(url, () =>
            {
                onSuccess(questId);
                TriggerNextRequest();
            }, (errorResponse) =>
            {
                onError(errorResponse);
                // The caller's onError runs first, then a retry is scheduled, then the queue moves
                // on, so the retry goes to the back of the queue later.
                LogAndRetry(errorResponse, questId, onSuccess, onError);
                TriggerNextRequest();
            });
            WebRequestFactory.AddAuthTokenHeaders(webRequest);
            WebRequestFactory.AddVersionsHeaders(webRequest);

            EnqueueAndTrigger(new WebQuestRedemption(RequestProcessor, webRequest));
        }

        public virtual void RedeemClientQuest(string questId, Action<string> onSuccess)
        {
            TriggerCompletionActionsWhenDoneProcessing = true;
            // Redeem calls the success action directly, so it finishes and advances the queue
            // inside the same call stack.
            EnqueueAndTrigger(new ClientQuestRedemption(() =>
            {
                onSuccess(questId);
                TriggerNextRequest();
            }));
        }

        public void EnqueueAndTrigger(QuestRedemption redemption)
        {
            RedemptionQueue.Enqueue(redemption);
            // Starts processing only when idle, and otherwise the running item's callback will
            // reach this item.
            if (CurrentRedemption == null)
            {
                TriggerNextRequest();
            }
        }

        public void TriggerNextRequest()
        {
            if (RedemptionQueue.Count > 0)
            {
                // The next item becomes current before Redeem, so an enqueue made during Redeem
                // only queues and does not start a second item.
                CurrentRedemption = RedemptionQueue.Dequeue();
                CurrentRedemption.Redeem();
            }
            else if (TriggerCompletionActionsWhenDoneProcessing)
            {
                // Clears the flag before syncing, so the sync and the signal happen once for each
                // drained batch.
                CurrentRedemption = null;
                TriggerCompletionActionsWhenDoneProcessing = false;
                // Inventory is synced only if it changed, while the user sync is requested as
                // MustSucceed, and both go out in the one SyncData call.
                ServerSyncCoordinator.RequestSyncLevel(SyncDataType.PlayerInventory, SyncLevelRequired.IfDelta, null);
                ServerSyncCoordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.MustSucceed, null);
                ServerSyncCoordinator.SyncData();
                QuestRedemptionCompletedSignal.Dispatch();
            }
            else
            {
                CurrentRedemption = null;
            }
        }

        public void LogAndRetry(ServerErrorResponseDto errorResponse, String questId,
            Action<string> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            ChannelLogger.LogError("QUESTS", "Error redeeming quest " + questId + ": " + errorResponse.ErrorCode + ": " + errorResponse.ErrorDetail);

            // 300 seconds, five minutes, between a failed redemption and its retry.
            const float retryDelayInSeconds = 300f;
            ScheduleRetry(retryDelayInSeconds, questId, onSuccess, onError);
        }

        private void ScheduleRetry(float secsToWait, String questId,
            Action<string> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            // Stops the earlier retry for this quest so that only the newest one runs.
            if (RetryCoroutines.ContainsKey(questId))
            {
                RoutineRunner.StopCoroutine(RetryCoroutines[questId]);
            }

            // The stored enumerator is the same object passed to StartCoroutine, so StopCoroutine
            // can later stop it by that reference.
            RetryCoroutines.AddOrSet(questId, WaitAndRefresh(secsToWait, questId, onSuccess, onError));
            RoutineRunner.StartCoroutine(RetryCoroutines[questId]);
        }

        private IEnumerator WaitAndRefresh(float secsToWait, String questId,
            Action<string> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            // Waits on Unity's timer and then calls RedeemQuest again with the same callbacks,
            // which queues a fresh request and sets the completion flag again.
            yield return new WaitForSeconds(secsToWait);

            RedeemQuest(questId, onSuccess, onError);
        }
    }

    internal class WebQuestRedemption : QuestRedemption
    {
        private readonly WebRequestProcessor RequestProcessor;
        private readonly WebRequest Request;

        public WebQuestRedemption(WebRequestProcessor requestProcessor, WebRequest request)
        {
            RequestProcessor = requestProcessor;
            Request = request;
        }

        public void Redeem()
        {
            // Hands the built request to the processor, and the callbacks given when it was built
            // advance the queue.
            RequestProcessor.Process(Request);
        }
    }

    internal class ClientQuestRedemption : QuestRedemption
    {
        private readonly Action SuccessAction;

        public ClientQuestRedemption(Action successAction)
        {
            SuccessAction = successAction;
        }

        public void Redeem()
        {
            // Runs synchronously, and the action given by RedeemClientQuest calls
            // TriggerNextRequest itself.
            SuccessAction();
        }
    }
}
