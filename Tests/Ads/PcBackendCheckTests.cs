using System;
using System.IO;
using BravoNor.Common;
using BravoNor.PC;
using BravoNor.Tests.Decks;
using strange.extensions.command.api;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Ads
{
    // The PC boot's backend check, in the program's context against the game's server stand-in:
    // with the servers up the boot goes on; with them down the player is offered to retry or close,
    // and closing quits the game.
    [Collection("EngineLoop")]
    public class PcBackendCheckTests : IDisposable
    {
        /// <summary>
        /// A fresh folder for each test instance, so the client's files from one run never meet
        /// another's; Dispose deletes it.
        /// </summary>
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();

        /// <summary>
        /// An empty signal of the test's own, so the check command can be dispatched by itself.
        /// </summary>
        private class BackendCheckSignal : Signal
        {
        }

        public void Dispose()
        {
            Server.Dispose();
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }

        [Fact]
        public void TheBootGoesOnWhileTheServersAnswerAndOffersRetryOrCloseWhenTheyDoNot()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                int passed = 0;
                client.Context.injectionBinder.Bind<BackendCheckSignal>().ToSingleton();
                client.Context.commandBinder.Bind<BackendCheckSignal>().To<VerifyBackendAvailabilityCommand>()
                    .OnCompletion(new ExecuteActionCommandBindingCompletionHandler(() => passed++));
                GenericYesNoMessageBoxParameters offered = null;
                client.Get<ShowGenericYesNoMessageBoxSignal>().AddListener(box => offered = box);

                client.Get<BackendCheckSignal>().Dispatch();
                client.RunUntil(() => passed == 1);
                Assert.Equal(1, passed);
                // Stopping the server is what makes the second check fail and offer the box.
                Server.Dispose();
                client.Get<BackendCheckSignal>().Dispatch();
                client.RunUntil(() => offered != null);

                Assert.Equal(1, passed);
                Assert.Equal("RETRY", offered.YesButtonText);
                offered.OnNoButtonTapped();
                Assert.True(EngineLoop.QuitRequested);
            }
        }
    }
}
