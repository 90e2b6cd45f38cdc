/*
 * Builds small stacks on a bare ScreenGrid and checks what each pop returns and what stays on top.
 * A layer holds a run of screens; the result of a pop reports the popped request, its layer, and
 * whether that layer or a hidden screen went with it.
 */
using BravoNor.Common;
using Xunit;

namespace BravoNor.Tests.Common
{
    // The screen stack the screen loader keeps for screens and dialogs: overlays open a new
    // layer, replacements stack within the top layer, and pops reveal what lies beneath.
    public class ScreenGridTests
    {
        /// <summary>
        /// Each call makes a fresh request holding only a name, so two screens with the same name
        /// are still distinct entries.
        /// </summary>
        private static ScreenRequest Screen(string name)
        {
            return new ScreenRequest { Name = name };
        }

        [Fact]
        public void PoppingTheLastScreenOfALayerRemovesTheLayerAndRevealsTheOneBelow()
        {
            var grid = new ScreenGrid();
            var landing = Screen("Landing");
            var store = Screen("Store");
            var dialog = Screen("GenericMessageBox");
            // Stack: layer 0 holds Landing, then Store; layer 1 holds only the dialog.
            grid.PushToNewLayer(landing);
            grid.PushToTopLayer(store);
            grid.PushToNewLayer(dialog);

            // The dialog was alone on its layer, so popping it also removes that layer.
            ScreenPopResult dialogPop = grid.PopTopScreen();
            Assert.Same(dialog, dialogPop.PoppedScreen);
            Assert.True(dialogPop.WasLayerRemoved);
            Assert.Same(store, grid.GetTopScreen());

            // Landing still lies under Store on layer 0, so the layer stays.
            ScreenPopResult storePop = grid.PopTopScreen();
            Assert.Same(store, storePop.PoppedScreen);
            Assert.False(storePop.WasLayerRemoved);
            Assert.Same(landing, grid.GetTopScreen());
            Assert.Equal(1, grid.GetNumberOfActiveLayers());

            // Once the grid is empty, the top is null and a further pop does not throw; it returns
            // a result with no popped screen.
            grid.PopTopScreen();
            Assert.Null(grid.GetTopScreen());
            Assert.Null(grid.PopTopScreen().PoppedScreen);
        }

        [Fact]
        public void PopByNameTakesTheHighestMatchAndTellsWhetherItWasHidden()
        {
            var grid = new ScreenGrid();
            // Layer 0 holds Settings; layer 1 holds another Settings with Help above it.
            grid.PushToNewLayer(Screen("Settings"));
            grid.PushToNewLayer(Screen("Settings"));
            grid.PushToTopLayer(Screen("Help"));

            // The search starts from the top, so the Settings on layer 1 is taken. Help covered
            // it, which is why it counts as hidden, and Help keeps the layer alive.
            ScreenPopResult pop = grid.PopScreenByName("Settings");
            Assert.Equal(1, pop.LayerIndex);
            Assert.True(pop.WasRemovedScreenHidden);
            Assert.False(pop.WasLayerRemoved);
            Assert.Equal("Help", grid.GetTopScreen().Name);
            Assert.Equal("Settings", grid.GetVisibleScreenOnLayer(0).Name);

            Assert.Null(grid.PopScreenByName("Missing").PoppedScreen);
        }
    }
}
