using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Selector;
using BravoNor.Engine;
using BravoNor.Tests.GameServer;
using BravoNor.UI.FancyDeckSelector;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace BravoNor.Tests.Common
{
    // Screens and dialogs, in the client's own context: a dialog's signal reaches its
    // command, which overlays the dialog on the shared screen loader; its prefab is not shipped,
    // and the blank standing in for it holds the dialog's view. A screen's signal overlays it the
    // same way.
    [Collection("EngineLoop")]
    public class ScreensAndDialogsTests
    {
        // The message box opens on a new layer and is configured with its caller's parameters; a
        // yes/no box over it hands the player's answer to its caller and closes, leaving the
        // message box on top, whose button reaches its caller too.
        [Fact]
        public void AMessageBoxIsConfiguredAndTheAnswerToAYesNoBoxReachesItsCaller()
        {
            using (var app = new AppRun())
            {
                app.Booted();
                var loader = app.Get<ScreenLoader>();
                int layers = loader.GetScreenGrid().GetNumberOfActiveLayers();
                GenericMessageBoxParameters configured = null;
                app.Get<ConfigureGenericMessageBoxSignal>().AddListener(p => configured = p);
                bool tapped = false;
                var parameters = new GenericMessageBoxParameters { MessageText = "No connection", OnButtonTapped = () => tapped = true };

                app.Get<ShowGenericMessageBoxSignal>().Dispatch(parameters);
                app.Frames(10);

                Assert.Equal("GenericMessageBox", loader.GetTopScreen().Name);
                Assert.Equal(layers + 1, loader.GetScreenGrid().GetNumberOfActiveLayers());
                Assert.Same(parameters, configured);
                var box = loader.GetTopScreen().RootGameObject.GetComponentInChildren<GenericMessageBoxView>();
                Assert.Equal("No connection", box.MessageText.text);

                string answer = null;
                app.Get<ShowGenericYesNoMessageBoxSignal>().Dispatch(new GenericYesNoMessageBoxParameters
                {
                    MessageText = "Retry?", OnYesButtonTapped = () => answer = "yes", OnNoButtonTapped = () => answer = "no"
                });
                app.Frames(10);
                Assert.Equal("GenericYesNoMessageBox", loader.GetTopScreen().Name);
                loader.GetTopScreen().RootGameObject.GetComponentInChildren<GenericYesNoMessageBoxView>().OnNoPressed();
                app.Frames(10);

                Assert.Equal("no", answer);
                Assert.Equal("GenericMessageBox", loader.GetTopScreen().Name);
                box.OnButtonTapped();
                Assert.True(tapped);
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

        // After the real boot, the deck selector's signal opens it over the landing screen.
        [Fact]
        public void TheDeckSelectorOpensOverTheLandingScreen()
        {
            using (var exceptions = new LoggedExceptions())
            using (var standIn = new StandIn())
            using (var player = new GameServer.Program(standIn, "alice"))
            {
                LandingTests.Land(player);
                var loader = player.Get<ScreenLoader>();
                var queue = player.Get<ScreenTransitionQueue>();

                player.Get<ShowDeckSelectorScreenSignal>().Dispatch(new FancyDeckSelectorScreenContext { StartingFaction = FactionType.Plants, EnableCreateNewDeck = true });
                StandIn.RunFramesUntil(() => ScreenOpened.View<FancyDeckSelectorScreenView>(loader, queue, "DeckSelectorScreen") != null);

                Assert.NotNull(ScreenOpened.View<FancyDeckSelectorScreenView>(loader, queue, "DeckSelectorScreen"));
                Assert.NotNull(loader.GetScreenGrid().FindScreen("LandingScreen"));
                Assert.Empty(exceptions.All);
            }
        }

        // A deck name the player types stays in the name field once editing ends.
        [Fact]
        public void ADeckNameTypedStaysInTheFieldOnceEditingEnds()
        {
            using (var app = new AppRun())
            {
                var field = new GameObject("DeckName");
                field.SetActive(false);
                var view = field.AddComponent<DeckNameInputView>();
                view.InputField = field.AddComponent<InputField>();
                field.SetActive(true);

                view.FocusOnInputField();
                view.InputField.text = "Zombie Rush";
                view.InputField.DeactivateInputField();

                Assert.Equal("Zombie Rush", view.GetCurrentText());
            }
        }
    }
}
