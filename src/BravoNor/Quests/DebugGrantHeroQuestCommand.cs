/*
 * Queues a debug request asking the multiplayer server to grant a hero quest chain, then asks the
 * quest provider to reload available quests and sync with SyncLevelRequired.AlwaysTry.
 * GrantHeroChain builds a POST to the server's cheat path from the hero and quest ids. It attaches
 * auth and version headers and hands the request to the shared QuestWebRedeemer queue.
 */
using strange.extensions.command.impl;
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

// ReSharper disable InconsistentNaming

namespace BravoNor.Quests
{
    public class DebugGrantHeroQuestCommand : HeroesCommand
    {
        /// <summary>
        /// Format template: for heroId "H1" and questId "Q7" the query becomes
        /// ?heroId=H1&amp;questId=Q7, which is appended to the base multiplayer URL.
        /// </summary>
        private const string CHEAT_GRANT_HERO_CHAIN = "/cheat/quests/v1/grantHeroChain?heroId={0}&questId={1}";

        [Inject] public HeroQuestInfo HeroQuestInfo { private get; set; }
        [Inject] public QuestWebRedeemer QuestWebRedeemer { private get; set; }
        [Inject] public QuestProvider QuestProvider { private get; set; }
        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }
        [Inject(WebRequestProcessorNamedType.AuthChecked)] public WebRequestProcessor RequestProcessor { private get; set; }
        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }

        public override void Execute()
        {
            GrantHeroChain(HeroQuestInfo.HeroId, HeroQuestInfo.QuestId);
            QuestProvider.LoadAvailableQuestsAndSync(new QuestProviderImpl.IsolatedSyncRequest
            {
                LevelRequired = Engine.Utilities.SyncLevelRequired.AlwaysTry
            });
        }

        public virtual void GrantHeroChain(string heroId, string questId)
        {
            string grantHeroChainUrl = string.Format(
                ServerEnvironment.GetBaseMultiplayerUrl() +CHEAT_GRANT_HERO_CHAIN,
                heroId,
                questId);

            // Both the success and failure callbacks trigger the next queued request, so a failed
            // grant does not stall the redeemer queue.
            WebRequest request = WebRequestFactory.CreateStringPostRequest(
                grantHeroChainUrl,
                () => QuestWebRedeemer.TriggerNextRequest(),
                (ServerErrorResponseDto doNothingOnFail) => QuestWebRedeemer.TriggerNextRequest());
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            QuestWebRedeemer.EnqueueAndTrigger(new WebQuestRedemption(RequestProcessor, request));
        }
    }
}
