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
        private readonly string Work = Path.Combine(Path.GetTempPath(), "BravoNorBoot" + Guid.NewGuid().ToString("N"));

        public BootChainTests()
        {
            EngineLoop.Reset();
            EngineLoop.SetFolders(Path.Combine(FindRepositoryRoot(), "001_BravoNor"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
        }

        public void Dispose()
        {
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            Context.firstContext = null;
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
        }

        [Fact]
        public void BootChainRunsToHideInitScreenWithTheCardsLoaded()
        {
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
            bool initScreenHidden = false;
            Context.firstContext = null;
            var context = new AppContext(view, true);
            context.OnMapBindings = c => c.injectionBinder.GetInstance<HideInitScreenSignal>().AddListener(() => initScreenHidden = true);
            view.context = context;
            context.Start();

            for (int frame = 0; frame < 600 && !initScreenHidden; frame++)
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
