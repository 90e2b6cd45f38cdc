using System;
using System.IO;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Networking;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using AppContext = BravoNor.Application.AppContext;

namespace BravoNor.Tests.Quests
{
    // The program's own context, made and started on the root object as AppRoot does (the first
    // scene's main camera, the root view and components, AppContext, its start signal). The host's clock is the
    // test's: a clock the test moves. The player is signed in, and the boot's steps that start the
    // sound manager and telemetry and load the player's local data, the card list, the quest settings and progress
    // and the campaign run.
    internal sealed class App : IDisposable
    {
        private class LocalBootStepsSignal : Signal
        {
        }

        public readonly TestClock Clock = new TestClock();
        public readonly AppContext Context;
        private readonly string Work = Path.Combine(Path.GetTempPath(), "BravoNorQuests" + Guid.NewGuid().ToString("N"));

        private readonly System.Threading.SynchronizationContext Previous = System.Threading.SynchronizationContext.Current;
        private readonly System.Threading.SynchronizationContext MainThread;

        public App(string playerId = "1001", string serverUrl = null)
        {
            // The test's thread is the engine's main thread while the program runs.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            EngineLoop.Reset();
            EngineLoop.SetFolders(Path.Combine(RepositoryRoot(), "Assets"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
            MainThread = System.Threading.SynchronizationContext.Current;
            // The platform's sign-in signs nobody in of its own accord: the test signs the player
            // in, as a player would have.
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona { personaId = playerId, displayName = "Tester" }, "token-" + playerId);
            if (serverUrl != null) PlayerPrefs.SetString("pvpUrlKey", serverUrl);
            BravoNor.Launcher.Program.MakeMainCamera();
            var view = (ContextView)BravoNor.Launcher.Program.OpenFirstScene("AppRoot", typeof(ContextView), true);
            strange.extensions.context.impl.Context.firstContext = null;
            bool booted = false, ageGate = false;
            Context = new AppContext(view, true);
            Context.OnMapBindings = c =>
            {
                c.injectionBinder.Bind<DateTimeFactory>().ToValue(Clock).CrossContext();
                if (serverUrl != null) PointRemoteSettingsAt(c, serverUrl);
                c.injectionBinder.GetInstance<BravoNor.SettingsScreen.ShowScreenSignal>().AddListener(screen => ageGate |= screen == "Prefabs/Startup/AgeGateScreen");
                c.injectionBinder.Bind<LocalBootStepsSignal>().ToSingleton();
                // In the boot's order.
                c.commandBinder.Bind<LocalBootStepsSignal>()
                    .To<BravoNor.Application.LaunchSoundManagerCommand>()
                    .To<BravoNor.Quests.LoadLocalQuestProgressCommand>()
                    .To<BravoNor.CopernicusEvents.InitializeCopernicusCommand>()
                    .To<BravoNor.Utilities.LoadProgressionDataCommand>()
                    .To<BravoNor.Utilities.LoadQuestSettingsCommand>()
                    .To<BravoNor.Application.LoadAllCardDataCommand>()
                    .InSequence()
                    .OnCompletion(new strange.extensions.command.api.ExecuteActionCommandBindingCompletionHandler(() => booted = true));
            };
            view.context = Context;
            Context.Start();
            // The boot's identity step.
            Get<BravoNor.Identity.IdentityProvider>().SetIdentity(playerId, "token-" + playerId);
            // The player's user and inventory, loaded as the boot's player data step loads them.
            Get<BravoNor.Identity.UserService>().LoadUser();
            Get<PlayerInventoryHolder>().SetLocalPlayerInventory(Get<LocalPlayerInventoryPersister>().LoadOrCreate());
            Get<PlayerInventoryDeltaHolder>().SetLocalPlayerInventory(Get<LocalPlayerInventoryDeltaPersister>().LoadOrCreate());
            Get<LocalBootStepsSignal>().Dispatch();
            if (!booted) throw new InvalidOperationException("the boot's local steps did not finish");
            // The first frame: the scene's components start.
            EngineLoop.Step();
            // With the game's servers, the boot loads and syncs the player's data and waits at the
            // age gate: the test's steps come after it.
            if (serverUrl != null) RunFramesUntil(() => ageGate);
            // The test framework's own work goes on in its context between the test's steps.
            System.Threading.SynchronizationContext.SetSynchronizationContext(Previous);
        }

        // The device's remote settings file, as the boot copies it from the shipped default, with
        // the game's servers at the stand-in's address.
        internal static void PointRemoteSettingsAt(AppContext context, string serverUrl)
        {
            string path = context.injectionBinder.GetInstance<BravoNor.Common.GatsClientInterface>().GetLocalFilePath();
            string shipped = File.ReadAllText(Path.Combine(UnityEngine.Application.dataPath, "Resources", "defaultAndroidGatsConfig.json"));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, shipped.Replace("http://127.0.0.1:18080", serverUrl));
        }

        // Steps run as the engine's main thread runs them: the answers to the web calls they make
        // come back on its frames.
        public void OnMainThread(Action steps)
        {
            var runner = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(MainThread);
            try
            {
                steps();
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(runner);
            }
        }

        // Runs frames until the condition holds, leaving the web calls' threads a little time.
        public static void RunFramesUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(15))
            {
                EngineLoop.Step();
                System.Threading.Thread.Sleep(5);
            }
        }

        public T Get<T>()
        {
            return Context.injectionBinder.GetInstance<T>();
        }

        // The exceptions the engine logs while the steps run.
        public static System.Collections.Generic.List<string> ExceptionsLogged(Action steps)
        {
            using (var exceptions = new BravoNor.Tests.Common.LoggedExceptions())
            {
                steps();
                return exceptions.All;
            }
        }

        public void Dispose()
        {
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            strange.extensions.context.impl.Context.firstContext = null;
            System.Threading.SynchronizationContext.SetSynchronizationContext(Previous);
            // A save that the program's background work began may still be landing.
            Decks.AppClient.DeleteFolder(Work);
        }

        internal static string RepositoryRoot()
        {
            for (var dir = new DirectoryInfo(System.AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "BravoNor.csproj"))) return dir.FullName;
            throw new DirectoryNotFoundException("BravoNor.csproj");
        }
    }
}
