/*
 * Sends locally collected quest progress to the server and folds the reply back into local
 * progress. A pending batch is kept in its own file. If one is left from an earlier attempt, it is
 * resent with a batch id that is generated once and stored. Otherwise the current delta becomes
 * the new batch and the delta is cleared. The command is retained while the request is in flight,
 * and every path ends in exactly one SyncRequest.OnCompletion call.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

namespace BravoNor.Quests
{
    public class SyncQuestProgressCommand : HeroesCommand
    {
        [Inject]
        public SyncRequest SyncRequest {private get; set;}
        [Inject]
        public LocalQuestProgressSyncPersister SyncPersister {private get; set;} 
        [Inject]
        public LocalQuestProgressPersister ProgressPersister {private get; set; }
        [Inject]
        public QuestProgressHolder ProgressHolder {private get; set; }
        [Inject]
        public LocalQuestProgressDeltaPersister DeltaPersister {private get; set;}
        [Inject]
        public QuestProgressDeltaHolder DeltaHolder {private get; set;}
        [Inject]
        public WebRequestProcessor WebRequestProcessor {private get; set;}
        [Inject]
        public ServerEnvironment ServerEnvironment {private get; set;}
        [Inject]
        public ChannelLogger ChannelLogger {private get; set;}
        [Inject]
        public WebRequestFactory WebRequestFactory {private get; set;}
        [Inject]
        public NimbleNetwork NimbleNetworkWrapper {private get; set;}
        [Inject]
        public QuestProgressDtoTranslator QuestProgressDtoTranslator {private get; set;}
        [Inject]
        public GuidGenerator GuidGenerator {private get; set;}
        
        public override void Execute()
        {
            if (!NimbleNetworkWrapper.IsNetworkStatusOk())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] Offline");
                SyncRequest.OnCompletion(false);
                return;
            }
            // At level IfDelta, with neither a leftover batch file nor new delta, there is nothing
            // to send. Other levels go ahead and may send an empty batch.
            if (LevelIsIfDeltaAndNothingToSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] Nothing to sync");
                SyncRequest.OnCompletion(false);
                return;
            }
            ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] Execute");

            // Retain keeps the command alive until HandleSuccess or HandleFailure calls Release.
            Retain();
            DoSync();
        }

        private bool LevelIsIfDeltaAndNothingToSync()
        {
            return SyncRequest.LevelRequired == SyncLevelRequired.IfDelta && !SyncPersister.FileExists() && !DeltaHolder.NeedsSync();
        }

        private void DoSync()
        {
            bool syncPersisterExisted = SyncPersister.FileExists();
            QuestProgress questProgress = SyncPersister.LoadOrCreate();
            // A leftover batch without an id gets one now and is rewritten, so every resend of
            // that file carries the same id.
            if (syncPersisterExisted && questProgress.BatchIdentifier == null)
            {
                questProgress.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(questProgress);
            }
            // The delta is written to the batch file before it is cleared and the empty delta
            // saved. This way the progress is always on disk in at least one of the two files.
            if (!syncPersisterExisted)
            {
                questProgress = DeltaHolder.GetProgress();
                questProgress.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(questProgress);
                
                DeltaHolder.ClearProgress();
                DeltaPersister.Write(DeltaHolder.GetProgress());
            }

            QuestProgressDto questProgressDto = QuestProgressDtoTranslator.ToDto(questProgress);
            string url = GenerateUrl();

            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<QuestProgressDto, AwardedQuests>
                (
                    url,
                    questProgressDto,
                    HandleSuccess,
                    HandleFailure
                );
            // The batch id travels as a request header, taken from the batch file's stored value.
            request.HeaderProviders.Add(new BatchIdentifierWebRequestHeaderProvider(questProgress.BatchIdentifier));
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        private string GenerateUrl()
        {
            return $"{ServerEnvironment.GetBaseQuestsUrl()}v1/progressQuests";
        }

        private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
        {
            ChannelLogger.LogDebug("PERSISTENCE", $"[SyncQuestProgressCommand] HandleFailure: {serverErrorResponseDto}");
            SyncRequest.OnCompletion(false);
            Release();
        }
        
        private void HandleSuccess(AwardedQuests awardedQuest)
        {
            // The batch is confirmed, so its file is removed before checking for more work.
            SyncPersister.Delete();
            // Delta collected while the request was in flight is sent as a new batch, still under
            // the same Retain. The earlier reply is not applied; only the last reply is.
            if (DeltaHolder.NeedsSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] HandleSuccess but more to do");
                DoSync();
            }
            else
            {
                // FromDto changes the held progress in place and returns it. It is set back on the
                // holder and written to disk, and only then is completion reported.
                QuestProgress updatedProgress = QuestProgressDtoTranslator.FromDto(awardedQuest, ProgressHolder.GetProgress());
                ProgressHolder.SetProgress(updatedProgress);
                
                ProgressPersister.Write(updatedProgress);
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] HandleSuccess done");
                SyncRequest.OnCompletion(true);
                Release();
            }
        }
    }
}
