using IxlaRia;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Social
{
    [Collection("EngineLoop")]
    public class LifecycleJobTests
    {
        // Quitting, as the engine tells the app event catcher on the root object: the player's
        // presence goes offline and the platform SDK is told that the app quit.
        [Fact]
        public void QuittingTakesThePlayerOfflineAndTellsThePlatform()
        {
            // The platform's own record of the app, launched as the device launches it.
            NimbleBridge_ApplicationLifeCycle.GetComponent().NotifyApplicationLaunch(null);
            using (var app = new AppStart())
            {
                app.Root.AddComponent<BravoNor.Application.AppEventCatcherView>();
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<BravoNor.Social.HeroesIxlaRiaInterface>() != null));
                Assert.True(app.RunUntil(() => IxlaRiaWrapper.Instance.NimbleNexus.IsReady));
                app.Get<BravoNor.Social.SetPresenceStatusSignal>().Dispatch(BravoNor.Social.HeroesPresenceKey.LandingScreen);
                Assert.NotEqual(UserPresenceStandardStatusID.Offline, IxlaRiaWrapper.Instance.IxlaRiaUser.PlayerPresence.StatusID);

                EngineLoop.Shutdown();

                Assert.Equal(NimbleBridge_ApplicationLifeCycle.Stage.QUIT, NimbleBridge_ApplicationLifeCycle.GetComponent().CurrentStage);
                Assert.Equal(UserPresenceStandardStatusID.Offline, IxlaRiaWrapper.Instance.IxlaRiaUser.PlayerPresence.StatusID);
            }
        }
    }
}
