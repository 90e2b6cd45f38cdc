using BravoNor.Identity;
using BravoNor.Tests.Common;
using UnityEngine.SceneManagement;
using Xunit;

namespace BravoNor.Tests.Boot
{
    // The player's identity outside the boot chain, through the program's context.
    [Collection("EngineLoop")]
    public class IdentityTests
    {
        // Once the player's identity changes (another account chosen in a sign-in conflict), the
        // game asks for a restart.
        [Fact]
        public void AnIdentityChangeLoadsThePleaseRestartScene()
        {
            using (var app = new AppRun())
            {
                app.SignedIn();
                app.Get<IdentityChangedSignal>().Dispatch();
                app.Frames(2);

                Assert.Equal("PleaseRestart", SceneManager.GetActiveScene().name);
            }
        }

        // The online-required screen's retry searches again: nobody is found before the player
        // signs in, the persona and its token after.
        [Fact]
        public void TheRetryFindsThePersonaSignedInSince()
        {
            using (var app = new AppRun())
            {
                IdentityAndToken found = null;
                bool missed = false;
                app.Get<IdentityFinderService>().SuccessSignal.AddListener(identity => found = identity);
                app.Get<IdentityFinderService>().FailureSignal.AddListener(() => missed = true);
                app.Get<TryFindIdentitySignal>().Dispatch();
                NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona { personaId = "3003" }, "token-3003");
                app.Get<TryFindIdentitySignal>().Dispatch();
                NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);

                Assert.True(missed);
                Assert.Equal("3003", found.Id);
                Assert.Equal("token-3003", found.Token);
            }
        }
    }
}
