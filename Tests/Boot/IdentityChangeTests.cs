using BravoNor.Tests.Common;
using UnityEngine.SceneManagement;
using Xunit;

namespace BravoNor.Tests.Boot
{
    // Job 5: once the player's identity changes (another account chosen in a sign-in conflict),
    // the game stops following the platform's sign-in status and asks for a restart.
    [Collection("EngineLoop")]
    public class IdentityChangeTests
    {
        [Fact]
        public void AnIdentityChangeLoadsThePleaseRestartScene()
        {
            using (var app = new AppRun())
            {
                app.SignedIn();
                app.Get<BravoNor.Identity.IdentityChangedSignal>().Dispatch();
                app.Frames(2);

                Assert.Equal("PleaseRestart", SceneManager.GetActiveScene().name);
            }
        }
    }
}
