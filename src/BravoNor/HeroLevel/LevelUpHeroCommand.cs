/*
 * Sends a hero level purchase for the injected request as an authenticated JSON POST to the
 * persistence server. On failure it reports false at once. On success it requests an inventory
 * sync and reports whether the inventory sync succeeded. The command retains itself before the
 * request and releases exactly once in whichever outcome handler runs, and it invokes the
 * request's optional callback after that release.
 */
using LoggingChannels = BravoNor.Engine.LogChannels;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.HeroLevel
{
    /// <summary>
    /// Posts a hero level purchase, then asks for an inventory sync before it reports completion.
    /// </summary>
    public class LevelUpHeroCommand : HeroesCommand
    {
        /// <summary>
        /// Carries the hero id, both levels, the expected per-currency costs and an optional
        /// completion callback.
        /// </summary>
        [Inject]
        public LevelUpHeroRequest LevelUpHeroRequest { private get; set; }
        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor WebRequestProcessor { private get; set; }
        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }
        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }
        [Inject]
        public ISyncCoordinator ServerSyncCoordinator { private get; set; }

        public override void Execute()
        {
            CommandLogger.LogDebug(LoggingChannels.PERSISTENCE, $"Attempting to level up: {LevelUpHeroRequest}");
            DoPost();
        }

        private void DoPost()
        {
            var dto = GenerateDto();
            var url = GenerateUrl();
            // The success handler takes no body, because the response content is ignored and only
            // the outcome matters.
            var request = WebRequestFactory.CreateSuccessBodyIgnoredJsonPostRequest(url, dto, HandleSuccess, HandleFailure);
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            // Retain keeps the command alive for the async callbacks; each outcome calls Release
            // once.
            Retain();
            WebRequestProcessor.Process(request);
        }

        private LevelUpHeroRequestDto GenerateDto()
        {
            var dto = new LevelUpHeroRequestDto
            {
                hero = LevelUpHeroRequest.HeroId,
                currentLevel = LevelUpHeroRequest.FromLevel,
                newLevel = LevelUpHeroRequest.ToLevel,
                expectedCost = new Dictionary<string, int>(),
            };
            // Each expected cost becomes one map entry keyed by the currency name, for example
            // gold 50 becomes "gold": 50.
            foreach (var expectedCostForCurrency in LevelUpHeroRequest.ExpectedCosts)
            {
                // Currency keys are sent as their enum names.
                dto.expectedCost.Add(expectedCostForCurrency.Key.ToString(), expectedCostForCurrency.Value);
            }

            return dto;
        }

        private string GenerateUrl()
        {
            // The path is appended directly, so the base persistence URL is expected to end with a
            // slash.
            return $"{ServerEnvironment.GetBasePersistenceUrl()}v1/inventory/purchaseHeroLevel";
        }

        private void HandleFailure(ServerErrorResponseDto obj)
        {
            CommandLogger.LogWarning(LoggingChannels.PERSISTENCE, "Level up failed");
            // Release comes before the callback, so the command is released even if the callback
            // throws.
            Release();
            // The callback is optional; when it is absent, failure is only logged.
            LevelUpHeroRequest.OnCompletionTrueMeansSucceeded?.Invoke(false);
        }

        private void HandleSuccess()
        {
            CommandLogger.LogDebug(LoggingChannels.PERSISTENCE, "Level up succeeded; attempting inventory sync");
            // Success is reported only after the sync, so callers see the refreshed inventory.
            ServerSyncCoordinator.RequestSyncLevel(SyncDataType.Inventory, SyncLevelRequired.Low, HandleServerSyncResults);
            // The sync runs only after the inventory level has been requested above, so
            // HandleServerSyncResults receives the inventory result.
            ServerSyncCoordinator.SyncData();
        }

        private void HandleServerSyncResults(ServerSyncResults syncResults)
        {
            CommandLogger.LogDebug(LoggingChannels.PERSISTENCE, $"Server sync completed: {syncResults}");
            // Second of the two Release paths matching the single Retain in DoPost.
            Release();
            // The sync result decides success; the indexer throws if the inventory result is
            // missing.
            LevelUpHeroRequest.OnCompletionTrueMeansSucceeded?.Invoke(syncResults.SyncResults[SyncDataType.Inventory] == SyncStatus.Success);
        }

        /// <summary>
        /// The posted body is built from these fields: the hero id, the expected costs keyed by
        /// currency name, and the from and to levels.
        /// </summary>
        public class LevelUpHeroRequestDto
        {
            public string hero;
            public Dictionary<string, int> expectedCost;
            public int currentLevel;
            public int newLevel;
        }
    }
}
