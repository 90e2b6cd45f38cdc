using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.Game;
using AppContext = BravoNor.Application.AppContext;
using BravoNor.Core.Utilities;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Boot
{
    // The program's start: AppContext made and started on the root object as AppRoot does, with
    // the components the first scene holds there, run until the boot chain's last step.
    [Collection("EngineLoop")]
    public class BootChainTests : IDisposable
    {
        private readonly global::GameServer.GameServer Server;
        private readonly System.Threading.SynchronizationContext MainThread, Runner;
        private readonly string Work = Path.Combine(Path.GetTempPath(), "BravoNorBoot" + Guid.NewGuid().ToString("N"));

        public BootChainTests()
        {
            EngineLoop.Reset();
            Runner = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            EngineLoop.SetFolders(Path.Combine(FindRepositoryRoot(), "001_BravoNor"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
            MainThread = System.Threading.SynchronizationContext.Current;
            // The game's servers (content, player data) at the address the shipped remote settings name.
            Server = global::GameServer.GameServer.Start(null, BravoNor.Launcher.Program.SettingsPort(FindRepositoryRoot()));
        }

        public void Dispose()
        {
            // The boot's calls still out end (the servers gone) while this test's folders are set.
            Server.Dispose();
            for (int frame = 0; frame < 30; frame++) EngineLoop.Step();
            EngineLoop.Paced = false;
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            Context.firstContext = null;
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
            System.Threading.SynchronizationContext.SetSynchronizationContext(Runner);
        }

        [Fact]
        public void BootChainRunsToHideInitScreenWithTheCardsLoaded()
        {
            // The engine's main thread runs what the game posts to it, not the test runner.
            System.Threading.SynchronizationContext.SetSynchronizationContext(MainThread);
            BravoNor.Launcher.Program.MakeMainCamera();
            var rootObject = new GameObject("AppRoot");
            rootObject.SetActive(false);
            var view = rootObject.AddComponent<ContextView>();
            foreach (string name in BravoNor.Launcher.Program.AppRootSceneComponents)
                rootObject.AddComponent(typeof(AppContext).Assembly.GetType(name, true));
            rootObject.SetActive(true);

            // The platform's sign-in stand-in signs nobody in of its own accord: the test signs a
            // persona in, as a player would have.
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona { personaId = "1001", displayName = "Tester" }, "token-1001");
            // The player has seen the login offer on an earlier start.
            PlayerPrefs.SetInt("SeenLoginPrompt", 1);
            bool initScreenHidden = false;
            Context.firstContext = null;
            var context = new AppContext(view, true);
            context.OnMapBindings = c =>
            {
                c.injectionBinder.GetInstance<HideInitScreenSignal>().AddListener(() => initScreenHidden = true);
                // The player enters an age on the age gate the boot shows a new player.
                c.injectionBinder.GetInstance<BravoNor.SettingsScreen.ShowScreenSignal>().AddListener(screen =>
                {
                    if (screen != "Prefabs/Startup/AgeGateScreen") return;
                    c.injectionBinder.GetInstance<BravoNor.AgeGate.AgeValidationService>().SetNewAge(30);
                    c.injectionBinder.GetInstance<BravoNor.AgeGate.BlockingDialogDismissedSignal>().Dispatch();
                });
            };
            view.context = context;
            context.Start();

            // Frames at the engine's pace: the servers answer over the network meanwhile.
            EngineLoop.Paced = true;
            for (int frame = 0; frame < 900 && !initScreenHidden; frame++)
                EngineLoop.Step();

            Assert.True(initScreenHidden, "the boot chain did not reach HideInitScreenCommand");
            var cards = new List<CardData>();
            context.injectionBinder.GetInstance<CardDataProvider>().GetAllCards(cards);
            Assert.NotEmpty(cards);
        }

        private static string FindRepositoryRoot()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "BravoNor.csproj"))) return dir.FullName;
            throw new DirectoryNotFoundException("BravoNor.csproj");
        }
    }
}
