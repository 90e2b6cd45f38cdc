/*
 * Drives the container's ScreenLoader with named prefab-list screens and reads its ScreenGrid
 * right after each call. Layer counts are measured against those already present, because the app
 * leaves screens of its own on the stack.
 */
using BravoNor.Common;
using Xunit;

namespace BravoNor.Tests.Common
{
    // The rules of the shared screen loader that every screen and dialog goes through:
    // the stack changes at once, before the queued transitions play.
    [Collection("EngineLoop")]
    public class ScreenLoaderRuleTests
    {
        /// <summary>
        /// Takes a PrefabListLoadableScreen from the app's container, sets its name and adds one
        /// prefab path under Prefabs/UI built from that name.
        /// </summary>
        private static LoadableScreen Screen(AppRun app, string name)
        {
            var screen = app.Get<PrefabListLoadableScreen>();
            screen.Name = name;
            screen.PrefabPaths.Add("Prefabs/UI/" + name);
            return screen;
        }

        [Fact]
        public void ReplacingKeepsTheLayerCountAndShowingAfterPopAllLeavesOneScreen()
        {
            using (var app = new AppRun())
            {
                var loader = app.Get<ScreenLoader>();
                ScreenGrid grid = loader.GetScreenGrid();
                // The baseline count of layers, so each check below counts only the layers this
                // test adds.
                int below = grid.GetNumberOfActiveLayers();
                loader.OverlayScreenAsync(Screen(app, "Landing"));
                loader.OverlayScreenAsync(Screen(app, "Store"));
                loader.ReplaceScreenAsync(Screen(app, "Quests"));
                // Two overlays add two layers. The replace swaps Store for Quests inside the top
                // layer, so the count stays at below + 2 and Store is gone.
                Assert.Equal(below + 2, grid.GetNumberOfActiveLayers());
                Assert.Null(grid.FindScreen("Store"));

                // QuestInfo goes above Quests and keeps it beneath, so the pop that follows
                // reveals Quests.
                loader.ReplaceScreenAndMaintainAsync(Screen(app, "QuestInfo"));
                loader.PopScreen();
                Assert.Equal("Quests", loader.GetTopScreen().Name);

                // The frames let the queued work run. The single remaining layer shows that the
                // layers from the baseline are cleared too, not only this test's screens.
                loader.PopAllAndShow(Screen(app, "LandingScreen"));
                app.Frames(3);
                Assert.Equal(1, grid.GetNumberOfActiveLayers());
                Assert.Equal("LandingScreen", loader.GetTopScreen().Name);
                Assert.Null(grid.FindScreen("Landing"));
            }
        }

        [Fact]
        public void PopsByNameTakeOnlyScreensOnTheStack()
        {
            using (var app = new AppRun())
            {
                var loader = app.Get<ScreenLoader>();
                int below = loader.GetScreenGrid().GetNumberOfActiveLayers();
                loader.OverlayScreenAsync(Screen(app, "Landing"));
                loader.OverlayScreenAsync(Screen(app, "Settings"));
                loader.OverlayScreenAsync(Screen(app, "Help"));

                // A name missing from the stack throws ScreenNotFoundOnStackException and leaves
                // the stack as it was, with Help still on top.
                Assert.Throws<ScreenNotFoundOnStackException>(() => loader.PopToScreen("Store"));
                Assert.Equal("Help", loader.GetTopScreen().Name);

                // Settings sat alone on its overlay layer, so removing it drops that layer: three
                // added layers become two, and Help stays on top.
                loader.PopScreenByName("Settings");
                Assert.Equal("Help", loader.GetTopScreen().Name);
                Assert.Equal(below + 2, loader.GetScreenGrid().GetNumberOfActiveLayers());

                loader.OverlayScreenAsync(Screen(app, "GenericMessageBox"));
                // The message box and Help are both above Landing, so both go, leaving only
                // Landing's layer: below + 1.
                loader.PopToScreen("Landing");
                Assert.Equal("Landing", loader.GetTopScreen().Name);
                Assert.Equal(below + 1, loader.GetScreenGrid().GetNumberOfActiveLayers());
            }
        }

        [Fact]
        public void PoppingToTheScreenOnTopKeepsTheStack()
        {
            using (var app = new AppRun())
            {
                var loader = app.Get<ScreenLoader>();
                int below = loader.GetScreenGrid().GetNumberOfActiveLayers();
                loader.OverlayScreenAsync(Screen(app, "Landing"));
                loader.OverlayScreenAsync(Screen(app, "Settings"));

                // The named screen is already on top, so nothing is popped and both added layers
                // remain.
                loader.PopToScreen("Settings");
                Assert.Equal("Settings", loader.GetTopScreen().Name);
                Assert.Equal(below + 2, loader.GetScreenGrid().GetNumberOfActiveLayers());
            }
        }
    }
}
