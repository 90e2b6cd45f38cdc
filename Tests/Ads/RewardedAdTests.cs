using System;
using System.IO;
using BravoNor.Common;
using BravoNor.GameOver;
using BravoNor.Inventory;
using BravoNor.Supersonic;
using BravoNor.Tests.Decks;
using Xunit;

namespace BravoNor.Tests.Ads
{
    // Rewarded video ads, in the program's context, once the remote settings turn them on:
    // the ad overview screen asked for, its watch button plays a video through the ad SDK; the
    // video watched to the end tells the game's server, the client's poll brings the reward the
    // server drew from the shipped reward table, the rewards screen shows it and ends through its
    // own mediator, and closing the ad overview screen syncs it into the player's gems.
    [Collection("EngineLoop")]
    public class RewardedAdTests : IDisposable
    {
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();

        public void Dispose()
        {
            global::Supersonic.ServerCallbackUrl = null;
            Server.Dispose();
            AppClient.DeleteFolder(Folder);
        }

        // The ad overview screen asked for, with rewarded ads on in the device's remote settings, the
        // boot's ad step run and a video on offer; its watch button pressed and the video watched to
        // the end.
        private static AdOverviewScreenView WatchAnAd(AppClient client)
        {
            string settings = client.Get<GatsClientInterface>().GetLocalFilePath();
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("\"throttles\": {", "\"throttles\": { \"IncentivizedAds2\": { \"value\": 100 },"));
            client.RunUntil(() => client.Get<ThrottleLookup>().IsThrottleEnabled(GatsFeatureToggleKeys.IncentivizedAds2));
            var start = new InitializeSupersonicCommand();
            client.Context.injectionBinder.injector.Inject(start);
            start.Execute();

            global::Supersonic.Agent.OfferVideo();
            var screens = client.Get<ScreenLoader>();
            var queue = client.Get<ScreenTransitionQueue>();
            AdOverviewScreenView view = null;
            var faults = Quests.App.ExceptionsLogged(() =>
            {
                client.Get<ShowAdOverviewScreenSignal>().Dispatch();
                client.RunUntil(() => (view = Common.ScreenOpened.View<AdOverviewScreenView>(screens, queue, AdOverviewScreenView.SCREEN_NAME)) != null);
            });
            Assert.NotNull(view);
            Assert.Empty(faults);
            Assert.Equal("5-25", view.RewardPreviewScreen.RewardPreviewLabel.text);
            Assert.True(view.RewardPreviewScreen.WatchAdButton.interactable);
            view.OnWatchAdButtonPressed();
            global::Supersonic.Agent.WatchShownVideoToEnd();
            return view;
        }

        [Fact]
        public void AVideoWatchedToTheEndBringsTheServersRewardIntoThePlayersGems()
        {
            global::Supersonic.ServerCallbackUrl = Server.BaseUrl + "/reward/v1/adCompleted";
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                int gems = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetTotalGems();
                RewardPresentation shown = null;
                client.Get<ShowGameOverRewardsScreenSignal>().AddListener((presentation, next, type) => shown = presentation);
                var screens = client.Get<ScreenLoader>();
                var queue = client.Get<ScreenTransitionQueue>();

                AdOverviewScreenView view = WatchAnAd(client);
                // The rewards screen opens with its view and mediator; once its animations have
                // played, it ends and its callback shows the reward on the ad overview screen.
                using (var exceptions = new Common.LoggedExceptions())
                {
                    client.RunUntil(() => Common.ScreenOpened.View<GameOverRewardsView>(screens, queue, "GameOverRewards") != null);
                    Assert.NotNull(Common.ScreenOpened.View<GameOverRewardsView>(screens, queue, "GameOverRewards"));
                    client.RunUntil(() => view.RewardScreen.gameObject.activeSelf);
                    Assert.Equal(AdOverviewScreenView.SCREEN_NAME, screens.GetTopScreen().Name);
                    Assert.Empty(exceptions.All);
                }
                Assert.Contains(shown.Gems, new[] { 5, 10, 25 });
                // No video is left, so none can be watched again.
                Assert.False(view.RewardScreen.WatchAdButton.interactable);
                view.OnCloseButtonPressed();
                client.RunUntil(() => client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetTotalGems() != gems);

                Assert.Equal(gems + shown.Gems, client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetTotalGems());
            }
        }

        // The ad network never tells the server (no callback address): each poll finds no reward,
        // the retries run out, the screen closes and the player is asked to try again.
        [Fact]
        public void WhenTheServerHoldsNoRewardThePollRetriesThenClosesTheScreenWithAnError()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                GenericErrorMessageBoxParameters error = null;
                client.Get<ShowGenericErrorMessageBoxSignal>().AddListener(box => error = box);

                AdOverviewScreenView view = WatchAnAd(client);
                client.RunUntil(() => error != null);

                Assert.Equal(view.TryAgainLocString, error.MessageText);
                Assert.NotEqual(AdOverviewScreenView.SCREEN_NAME, client.Get<ScreenLoader>().GetTopScreen()?.Name);
            }
        }
    }
}
