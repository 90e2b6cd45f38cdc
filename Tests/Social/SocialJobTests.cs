using BravoNor.Social;
using Xunit;

namespace BravoNor.Tests.Social
{
    // Social jobs as the program runs them: the start makes the game's social context, and the
    // client's own context dispatches the job's signal.
    [Collection("EngineLoop")]
    public class SocialJobTests
    {
        // The platform's generated name (16 or more characters) does not count as chosen (versus
        // play asks for one); the name the player enters, sent as the name entry sends it, does.
        [Fact]
        public void TheNameThePlayerChoosesCountsAsChosenAndTheGeneratedOneDoesNot()
        {
            using (var app = new AppStart("Player0123456789ab"))
            {
                Assert.True(app.RunUntil(() => UnityEngine.Object.FindObjectOfType<HeroesIxlaRiaInterface>()?.context is HeroesIxlaRiaContext));
                Assert.True(app.RunUntil(() => IxlaRiaWrapper.Instance.NimbleNexus.IsReady));
                var social = app.Get<SocialService>();
                Assert.False(social.IsUserPersonaDisplayNameSet());

                NimbleCommands.NimbleCommandStatus? named = null;
                IxlaRiaWrapper.Instance.SetPersonaDisplayName("Tester", status => named = status);
                Assert.True(app.RunUntil(() => named != null, 30));
                Assert.Equal(NimbleCommands.NimbleCommandStatus.Success, named);
                Assert.True(social.IsUserPersonaDisplayNameSet());
            }
        }
    }
}
