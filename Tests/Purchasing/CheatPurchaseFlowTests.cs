using System;
using System.IO;
using System.Reflection;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Purchasing;
using BravoNor.Tests.Common;
using BravoNor.Tests.Decks;
using Xunit;

namespace BravoNor.Tests.Purchasing
{
    // The cheat purchase flow of a build with cheats on: with the debug menu's "Purchasing/Force
    // Cheats Flow" on, a tapped offer opens the outcome selector instead of the platform's purchase;
    // it shows the sku and offers a cash purchase's outcomes, and the purchase ends with the outcome
    // the tester taps. After the test, the other tests see a device build again (cheats off).
    [Collection("EngineLoop")]
    public class CheatPurchaseFlowTests : IDisposable
    {
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();

        public void Dispose()
        {
            typeof(DefineReader).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new DefineReader());
            Server.Dispose();
            AppClient.DeleteFolder(Folder);
        }

        [Fact]
        public void ThePurchaseEndsWithTheOutcomeTappedOnTheSelector()
        {
            BravoNor.Launcher.Program.PlayCheatsBuild();
            using (AppClient client = AppClient.Start(Folder, Server))
            using (var exceptions = new LoggedExceptions())
            {
                client.ShowLandingScreen();
                BravoNor.Launcher.AutomatedGame.TapDebugEntry(client.Context, "Purchasing/Force Cheats Flow");
                PurchaseRequest completed = null;
                client.Get<PurchaseRequestCompletedSignal>().AddListener(done => completed = done);

                // As the store view sends a tapped offer. The selector's screen is not named, so it goes
                // by the screen loader's default name.
                client.Get<HandlePurchaseOrPopGemStoreSignal>().Dispatch(new PurchaseRequest { PlatformSkuId = "Gems_500_cash" });
                CheatPurchaseFlowSelectorView selector = null;
                client.RunUntil(() => (selector = ScreenOpened.View<CheatPurchaseFlowSelectorView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "UnknownScreenName")) != null && selector.SkuLabel.text == "Gems_500_cash");
                Assert.NotNull(selector);
                Assert.True(selector.PlatformUserCancelButton.GetComponent<UnityEngine.UI.Button>().interactable);
                Assert.False(selector.FulfillInsufficientCurrencyButton.GetComponent<UnityEngine.UI.Button>().interactable);
                selector.OnPlatformUserCancelSelected();
                client.RunUntil(() => completed != null);

                Assert.Equal(PurchaseRequestResult.PlatformPurchaseUserCancel, completed.Results.PurchaseRequestResult);
                Assert.Empty(exceptions.All);
            }
        }
    }
}
