/*
 * Queues a debug request asking the multiplayer server to reset all hero quest chains. It then
 * asks the quest provider to reload available quests with a sync that is always attempted.
 */
using strange.extensions.command.impl;
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

// ReSharper disable InconsistentNaming

namespace BravoNor.Quests
{
    public class DebugResetHeroQuestsCommand : HeroesCommand
    {
        /// <summary>
        /// Path with no query string; it is appended directly to the base multiplayer URL.
        /// </summary>
        private const string CHEAT_RESET_ALL_HERO_CHAINS = "/cheat/quests/v1/resetAllHeroChains";

        [Inject] public QuestWebRedeemer QuestWebRedeemer { private get; set; }
        [Inject] public QuestProvider QuestProvider { private get; set; }
        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }
        [Inject(WebRequestProcessorNamedType.AuthChecked)] public WebRequestProcessor RequestProcessor { private get; set; }
        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }

        public override void Execute()
        {
            ResetAllHeroChains();
            QuestProvider.LoadAvailableQuestsAndSync(new QuestProviderImpl.IsolatedSyncRequest
            {
                LevelRequired = Engine.Utilities.SyncLevelRequired.AlwaysTry
            });
        }

        public virtual void ResetAllHeroChains()
        {
            var resetAllHeroChainsUrl = ServerEnvironment.GetBaseMultiplayerUrl() + CHEAT_RESET_ALL_HERO_CHAINS;
            // Either callback advances the QuestWebRedeemer queue, so the next queued request is
            // triggered whether or not the reset succeeds.
            var request = WebRequestFactory.CreateStringPostRequest(
                resetAllHeroChainsUrl,
                () => QuestWebRedeemer.TriggerNextRequest(),
                (ServerErrorResponseDto doNothingOnFail) => QuestWebRedeemer.TriggerNextRequest());
            // Auth and version headers are added before the request is enqueued, since
            // EnqueueAndTrigger may start it straight away.
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            QuestWebRedeemer.EnqueueAndTrigger(new WebQuestRedemption(RequestProcessor, request));
        }
    }
}
