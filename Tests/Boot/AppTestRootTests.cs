using BravoNor.Application;
using BravoNor.Game;
using BravoNor.Launcher;
using Xunit;

namespace BravoNor.Tests.Boot
{
    // AppTestRoot's own start in a cheats build (its test game config reads the cheats menu's
    // signal, which only a cheats build binds), its scene holding the "GameConfig" object: the
    // test match that its last command shows puts the test game's root in the scene, and the game
    // screen begins the match.
    [Collection("EngineLoop")]
    public class AppTestRootTests : BravoNor.Tests.Game.CheatsBuildScene
    {
        [Fact]
        public void TheTestSceneStartReachesItsTestMatch()
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            Program.MakeMainCamera();
            Program.OpenFirstScene("AppTestRoot", typeof(AppTestRoot), true);

            GameContext game = Program.RunToTestMatch(3000);

            Assert.IsType<LocalPveGameTestContext>(game);
            // Each side drew the opening hand of the test data's player parameters from its simple deck.
            Assert.Equal(new[] { 4, 4 }, Program.HandSizes(game));
        }
    }
}
