/*
 * Sends authenticated inventory requests to the persistence server and reports each outcome
 * through a callback. MarkPacksOpened posts to the clear-unviewed-packs path and passes true or
 * false to its callback once the request succeeds or fails. The private OnSuccess and OnFailure
 * handlers share the callback shape (bool, PlayerInventory). On success the server DTO is
 * translated into a PlayerInventory; on failure the callback gets false and null.
 */
using System;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class RemotePlayerInventoryService : PlayerInventoryService
    {
        private const string SYNC_PATH = "v1/inventory/sync";
        private const string MARK_PACKS_OPENED_PATH = "v1/inventory/clearUnviewedPacks";

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject]
        public PlayerInventoryDtoTranslator PlayerInventoryDtoTranslater { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public void MarkPacksOpened(Action<bool> onCompletion)
        {
            ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] MarkPacksOpened");
            // The relative path is appended directly to the base persistence URL, so the base must
            // already end with a separator.
            WebRequest request = WebRequestFactory.CreateStringPostRequest(
                ServerEnvironment.GetBasePersistenceUrl() + MARK_PACKS_OPENED_PATH,
                () =>
                {
                    ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] MarkPacksOpened succeeded");
                    onCompletion(true);
                },
                (ServerErrorResponseDto serverError) =>
                {
                    ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] MarkPacksOpened failed: " + serverError);
                    onCompletion(false);
                }
            );

            // Auth and version headers are added after creation and before Process, so they are
            // sent with the request.
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        private void OnFailure(ServerErrorResponseDto serverErrorResponseDto, Action<bool, PlayerInventory> onCompletion)
        {
            ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] OnFailure: \n" + serverErrorResponseDto);
            // Passes a null inventory on failure, so callers must check the flag before using it.
            onCompletion(false, null);
        }

        private void OnSuccess(PlayerInventoryDto playerInventoryFromServer, Action<bool,PlayerInventory> onCompletion)
        {
            ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] OnSuccess");
            // Converts the DTO into the engine's inventory model before handing it to the caller.
            PlayerInventory playerInventory = PlayerInventoryDtoTranslater.FromDto(playerInventoryFromServer);
            onCompletion(true, playerInventory);
        }
    }
}
