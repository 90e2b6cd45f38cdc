/*
 * Sends pending local inventory changes to the server as a batch and, once nothing more is
 * pending, replaces the local inventory with the server's reply. Each batch is staged in the sync
 * file before the request. A file left over from an interrupted run is resent with the same batch
 * id instead of a new batch being built. When staging, the delta's contents move into the sync
 * file and the delta is cleared, so changes made while the request is in flight collect in a fresh
 * delta. Paths that end after Retain call SyncRequest.OnCompletion and then Release; the early
 * exits only report false.
 */
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using strange.extensions.injector.api;
using PlayerInventory = BravoNor.Engine.Data.PlayerInventory;

namespace BravoNor.Inventory
{
    public class SyncPlayerInventoryCommand : Application.TimedCommand
    {
        [Inject]
        public SyncRequest SyncRequest { private get; set; }

        [Inject]
        public LocalPlayerInventorySyncPersister SyncPersister { private get; set; }

        [Inject]
        public LocalPlayerInventoryPersister InventoryPersister { private get; set; }

        [Inject]
        public PlayerInventoryDeltaHolder DeltaHolder { private get; set; }

        [Inject]
        public PlayerInventoryHolder InventoryHolder { private get; set; }

        /// <summary>
        /// Injected under the WebRequestProcessorNamedType.AuthChecked name, so this is a different
        /// binding from the unnamed WebRequestProcessor.
        /// </summary>
        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject]
        public PlayerInventoryDtoTranslator PlayerInventoryDtoTranslater { private get; set; }

        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public NimbleNetwork NimbleNetworkWrapper { private get; set; }

        [Inject]
        public GuidGenerator GuidGenerator { private get; set; }

        /// <summary>
        /// Records whether a sync file existed when the current DoSync began; it is reset on each
        /// DoSync, including the extra round after a successful batch.
        /// </summary>
        private bool SyncAlreadyExists;

        protected override void OnExecute()
        {
            ChannelLogger.LogDebug("PERSISTENCE", "[SyncPlayerInventoryCommand] Execute");

            // When offline, reports false without touching the delta or the sync file, so the
            // pending changes remain for a later attempt.
            if (!NimbleNetworkWrapper.IsNetworkStatusOk())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncPlayerInventoryCommand] Offline");
                SyncRequest.OnCompletion(false);
                return;
            }

            // Only IfReconciliationRequired requests can skip here. Other levels sync even an
            // empty delta, and a successful reply still replaces the local inventory.
            if (LevelIsIfDeltaAndNothingToSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncPlayerInventoryCommand] Nothing to sync");
                SyncRequest.OnCompletion(false);
                return;
            }

            // Keeps the command alive until the web request's success or failure callback runs and
            // calls Release.
            Retain();
            DoSync();
        }

        private bool LevelIsIfDeltaAndNothingToSync()
        {
            // True only when the level allows skipping, no earlier batch is waiting in the sync
            // file, and the delta holds no changes.
            return SyncRequest.LevelRequired == SyncLevelRequired.IfReconciliationRequired &&
                   !SyncPersister.FileExists() &&
                   !DeltaHolder.NeedsSync();
        }

        private void DoSync()
        {
            // Checked before LoadOrCreate so that the flag reflects whether an earlier batch was
            // already on disk.
            SyncAlreadyExists = SyncPersister.FileExists();
            PlayerInventory syncInventory = SyncPersister.LoadOrCreate();

            // If the sync already exists, we must be retrying from crash. Ensure there's a GUID on the sync object, since
            // there was a change made which added the GUID.
            if (SyncAlreadyExists && syncInventory.BatchIdentifier == null)
            {
                // Written back immediately so that any later retry of this batch reuses the same
                // id.
                syncInventory.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(syncInventory);
            }

            if (!SyncAlreadyExists) // Assumes that the app hasn't been closed during a sync. On completion, sync is removed.
            {
                // The delta object itself becomes the batch. In PlayerInventoryDeltaHolderImpl,
                // ClearLocalPlayerInventory below swaps in a new empty delta, so the holder no
                // longer shares this object.
                syncInventory = DeltaHolder.GetLocalPlayerInventory();
                syncInventory.BatchIdentifier = GuidGenerator.GenerateGuid();

                // The batch is written before the delta is cleared, so the changes are already in
                // the sync file when the delta is emptied.
                SyncPersister.Write(syncInventory);

                DeltaHolder.ClearLocalPlayerInventory();
            }

            string url = GenerateUrl();
            // Builds the DTO from the staged batch, whether it was just created or reloaded from
            // an interrupted run.
            PlayerInventoryDto dto = PlayerInventoryDtoTranslater.ToDto(syncInventory);
            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<PlayerInventoryDto, PlayerInventoryDto>(url, dto, HandleSuccess, HandleFailure);
            // Sends the batch id as a header, so a resent batch carries the same id as its first
            // attempt.
            request.HeaderProviders.Add(new BatchIdentifierWebRequestHeaderProvider(syncInventory.BatchIdentifier));
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        private string GenerateUrl()
        {
            // Same relative path as RemotePlayerInventoryService.SYNC_PATH, placed right after the
            // base URL with no separator added.
            return string.Format("{0}v1/inventory/sync", ServerEnvironment.GetBasePersistenceUrl());
        }

        private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
        {
            ChannelLogger.LogDebug("PERSISTENCE", "[SyncPlayerInventoryCommand] HandleFailure: " + serverErrorResponseDto);
            // The sync file is kept on failure, so the next run resends the same batch and id
            // instead of staging the current delta.
            SyncRequest.OnCompletion(false);
            Release();
        }

        private void HandleSuccess(PlayerInventoryDto fromServer)
        {
            // The batch was accepted, so its file is removed first; a following DoSync then stages
            // the current delta as a new batch.
            SyncPersister.Delete();

            // Changes made during the request go out in another round before any server reply is
            // applied. Example: a card earned mid-request triggers a second POST, and only that
            // round's reply is stored.
            if (DeltaHolder.NeedsSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncPlayerInventoryCommand] HandleSuccess but more to do");
                DoSync();
            }
            else
            {
                // The server reply replaces the local inventory in memory and on disk, and only
                // then are listeners told it changed.
                PlayerInventory inventory = PlayerInventoryDtoTranslater.FromDto(fromServer);
                InventoryHolder.SetLocalPlayerInventory(inventory);
                InventoryPersister.Write(inventory);
                PlayerInventoryModifiedSignal.Dispatch();
                SyncRequest.OnCompletion(true);
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncPlayerInventoryCommand] HandleSuccess done");
                Release();
            }
        }
    }
}
