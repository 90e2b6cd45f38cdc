using BravoNor.Common;
using Xunit;

namespace BravoNor.Tests.Common
{
    // Job 9, screens and dialogs, in the client's own context: a dialog's signal reaches its
    // command, which overlays the dialog on the shared screen loader (its prefab is not shipped,
    // so the screen stops where its view is asked for).
    [Collection("EngineLoop")]
    public class ScreensAndDialogsTests
    {
        [Fact]
        public void AMessageBoxSignalOverlaysTheMessageBoxOnANewLayer()
        {
            using (var app = new AppRun())
            {
                var loader = app.Get<ScreenLoader>();
                int layers = loader.GetScreenGrid().GetNumberOfActiveLayers();
                var parameters = new GenericMessageBoxParameters { MessageText = "No connection" };

                app.Get<ShowGenericMessageBoxSignal>().Dispatch(parameters);
                app.Frames(3);

                Assert.Equal("GenericMessageBox", loader.GetTopScreen().Name);
                Assert.IsType<GenericMessageBoxScreen>(loader.GetTopScreen().Request);
                Assert.Equal(layers + 1, loader.GetScreenGrid().GetNumberOfActiveLayers());
            }
        }

        [Fact]
        public void HidingTheErrorBoxPopsItBeforeItsDismissCallbackRuns()
        {
            using (var app = new AppRun())
            {
                var loader = app.Get<ScreenLoader>();
                string topWhenDismissed = "not dismissed";
                var parameters = new GenericErrorMessageBoxParameters();
                parameters.OnDialogDismissed = () => topWhenDismissed = loader.GetTopScreen()?.Name;
                app.Get<ShowGenericMessageBoxSignal>().Dispatch(new GenericMessageBoxParameters());
                app.Get<ShowGenericErrorMessageBoxSignal>().Dispatch(parameters);
                Assert.Equal("GenericErrorMsgBox", loader.GetTopScreen().Name);

                app.Get<HideGenericErrorMessageSignal>().Dispatch(parameters);

                Assert.Equal("GenericMessageBox", topWhenDismissed);
            }
        }
    }
}
