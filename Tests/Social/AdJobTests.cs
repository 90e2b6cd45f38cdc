using BravoNor.Draper;
using BravoNor.LocalDataStore;
using Xunit;

namespace BravoNor.Tests.Social
{
    [Collection("EngineLoop")]
    public class AdJobTests
    {
        // A click on the rate-us ad is kept in the player's local data (which the ad server's
        // "Rated" attribute reads) and saved at once.
        [Fact]
        public void ARateUsClickIsKeptInThePlayersLocalDataAndSaved()
        {
            using (var app = new AppStart())
            {
                Assert.True(app.RunUntil(() => app.Get<BravoNor.Common.CopernicusClient>().IsInitialized()));
                Assert.False(app.Get<LocalDataProvider>().GetLocalData().ClickedOnRateUsDraperAd);

                app.Get<RateUsAdClickedSignal>().Dispatch();

                Assert.True(app.Get<LocalDataProvider>().GetLocalData().ClickedOnRateUsDraperAd);
                Assert.True(app.Get<LocalDataPersister>().LoadOrCreate().ClickedOnRateUsDraperAd);
            }
        }
    }
}
