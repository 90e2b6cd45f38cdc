/*
 * Sends locally queued deck changes to the persistence server as a batch and, once no new changes
 * are left, replaces the local deck collection with the server's reply. A new batch is built from
 * the delta holder, tagged with a fresh GUID, sanitized, and written to a sync file before it is
 * sent. After a failed request the file remains, so the next run resends the same batch with the
 * same BatchIdentifier. Retain and Release keep the command alive while the request is in flight,
 * and each run reports through SyncRequest.OnCompletion.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Identity;

namespace BravoNor.Decks
{
    public class SyncDecksCommand : TimedCommand
    {
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public NimbleNetwork NimbleNetworkWrapper { private get; set; }
        [Inject]
        public SyncRequest SyncRequest { private get; set; }
        [Inject]
        public PlayerDeckCollectionSyncPersister SyncPersister { private get; set; }
        [Inject]
        public PlayerDeckCollectionPersister PlayerDeckCollectionPersister { private get; set; }
        [Inject]
        public PlayerDeckCollectionDeltaPersister DeltaPersister { private get; set; }
        [Inject]
        public DecksHolder LocalDecksHolder { private get; set; }
        [Inject]
        public DecksDeltaHolder DeltaHolder { private get; set; }
        [Inject]
        public GuidGenerator GuidGenerator { private get; set; }
        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }
        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor WebRequestProcessor { private get; set; }
        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }
        [Inject]
        public ISyncDecksSanitizer SyncDecksSanitizer { private get; set; }

        protected override void OnExecute()
        {
            ChannelLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] Execute");

            // Offline and nothing-to-send both report false and return before Retain, so no
            // Release is needed on these paths.
            if (!NimbleNetworkWrapper.IsNetworkStatusOk())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] Offline");
                SyncRequest.OnCompletion(false);
                return;
            }

            if (!NeedToSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] Nothing to sync");
                SyncRequest.OnCompletion(false);
                return;
            }

            // Retain must come before the request, because completion arrives later through
            // HandleSuccess or HandleFailure, and each of those calls Release.
            Retain();
            DoSync();
        }

        private void DoSync()
        {
            // Existence is read first because it decides whether the loaded collection is a
            // pending batch to resend or must be replaced by fresh deltas.
            bool fileAlreadyExists = SyncPersister.FileExists();
            var decksToSend = SyncPersister.LoadOrCreate();

            if (!fileAlreadyExists)
            {
                decksToSend = DeltaHolder.GetLocalPlayerDeckDeltas();
                decksToSend.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncDecksSanitizer.Sanitize(decksToSend);

                // The batch is written to the sync file before the in-memory deltas are cleared,
                // so the changes are held in the file by the time the holder forgets them.
                SyncPersister.Write(decksToSend);
                DeltaHolder.ClearLocalDeckDeltas();
            }

            string url = GenerateUrl();

            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<PlayerDeckCollection, PlayerDeckCollection>(url, decksToSend, HandleSuccess, HandleFailure);
            // The batch identifier header goes out on every send of the batch, including resends
            // after a failure.
            request.HeaderProviders.Add(new BatchIdentifierWebRequestHeaderProvider(decksToSend.BatchIdentifier));
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);

            WebRequestProcessor.Process(request);
        }

        private string GenerateUrl()
        {
            // The base URL is joined directly, so it must already end with a path separator.
            return string.Format("{0}v1/decks/sync", ServerEnvironment.GetBasePersistenceUrl());
        }

        private bool NeedToSync()
        {
            // Any level other than LOCAL forces a request even with nothing pending. At LOCAL, a
            // request is made only when a leftover sync file or pending deltas exist.
            return SyncRequest.LevelRequired != SyncLevelRequired.LOCAL || SyncPersister.FileExists() || DeltaHolder.NeedsSync();
        }

        private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
        {
            ChannelLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] HandleFailure: " + serverErrorResponseDto);
            // The sync file is left in place here, which is what makes the next run resend this
            // same batch.
            SyncRequest.OnCompletion(false);
            Release();
        }

        private void HandleSuccess(PlayerDeckCollection fromServer)
        {
            // The acknowledged batch file is removed first, so the following DoSync builds a new
            // batch from deltas that arrived during the request.
            SyncPersister.Delete();

            if (DeltaHolder.NeedsSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] HandleSuccess but more to do");
                // The server's reply for this round is discarded; only the reply to the last
                // round, sent when no deltas remain, replaces the local decks.
                DoSync();
            }
            else
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] Setting local decks collection.");
                LocalDecksHolder.SetLocalDecks(fromServer);
                PlayerDeckCollectionPersister.Write(fromServer);
                // The local collection and its file are replaced, then the delta holder is cleared
                // and its cleared state persisted.
                DeltaHolder.ClearLocalDeckDeltas();
                DeltaPersister.Write(DeltaHolder.GetLocalPlayerDeckDeltas());
                SyncRequest.OnCompletion(true);
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] HandleSuccess done");
                Release();
            }
        }
    }
}
