using System;
using System.IO;
using System.Threading;
using BravoNor.Application;
using BravoNor.Game;
using BravoNor.Identity;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using AppContext = BravoNor.Application.AppContext;

namespace BravoNor.Tests.Decks
{
    // The program's context, made and started on the root object as AppRoot does (the root view,
    // the first scene's components and camera), with a persona signed in and the game's server stand-in on
    // loopback that the client's server setting points at.
    internal sealed class AppClient : IDisposable
    {
        public readonly AppContext Context;
        public readonly global::GameServer.GameServer Server;
        private readonly string Work;
        private readonly SynchronizationContext Previous = SynchronizationContext.Current;

        private AppClient(string work, global::GameServer.GameServer server)
        {
            Work = work;
            Server = server;
            SynchronizationContext.SetSynchronizationContext(null);
            EngineLoop.Reset();
            strange.extensions.context.impl.Context.firstContext = null;
            EngineLoop.SetFolders(Path.Combine(Root(), "Assets"), Path.Combine(work, "persistent"), Path.Combine(work, "cache"));
            PlayerPrefs.SetString("pvpUrlKey", server.BaseUrl);
            PlayerPrefs.Save();
            // The first scene's camera.
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            var view = (ContextView)BravoNor.Launcher.Program.OpenFirstScene("AppRoot", typeof(ContextView), true);
            // The platform's sign-in signs nobody in of its own accord: the player is signed in by
            // the test's own call.
            StopSocialListening();
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona { personaId = "1001", displayName = "Tester" }, "token-1001");
            bool ready = false, ageGate = false;
            Context = new AppContext(view, true);
            Context.OnMapBindings = c =>
            {
                BindDataSteps(c, () => ready = true);
                PointRemoteConfigAt(c, server.BaseUrl);
                c.injectionBinder.GetInstance<BravoNor.SettingsScreen.ShowScreenSignal>().AddListener(screen => ageGate |= screen == "Prefabs/Startup/AgeGateScreen");
            };
            view.context = Context;
            Context.Start();
            RunFrames(300);
            Get<IdentitySignal>().Dispatch();
            // A player the server knows already: the boot syncs what changed rather than all.
            Get<BravoNor.LocalDataStore.LocalDataProvider>().GetLocalData().PlayerDataLevel = BravoNor.Engine.Data.PlayerDataLevel.PlayerCreated;
            Context.injectionBinder.GetInstance<DataStepsSignal>().Dispatch();
            // The boot goes on to ask the player's age, and waits there: the test's screens go
            // over the age gate.
            RunUntil(() => ready && ageGate);
            if (!ready) throw new TimeoutException("the boot's data steps did not finish");
            RunFrames(5);
            // An inventory sync the boot began lands before the test's steps (it replaces the inventory).
            RunUntil(() => !Get<BravoNor.Inventory.LocalPlayerInventorySyncPersister>().FileExists());
        }

        // The device's remote config file, as the boot copies it from the shipped default, with the
        // game's servers on this machine at the stand-in's port.
        private static void PointRemoteConfigAt(AppContext context, string baseUrl)
        {
            string path = context.injectionBinder.GetInstance<BravoNor.Common.GatsClientInterface>().GetLocalFilePath();
            string shipped = File.ReadAllText(Path.Combine(Root(), "Assets", "Resources", "defaultAndroidGatsConfig.json"));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, shipped.Replace("http://127.0.0.1:18080", baseUrl));
        }

        private class IdentitySignal : Signal
        {
        }

        private class DataStepsSignal : Signal
        {
        }

        // The boot chain's steps that the player's data rests on, in its order: the identity found,
        // the sound manager, the quest progress kept on the device, telemetry, the server's pinned
        // hashes, the player's inventory and decks, then the shipped pack and card data.
        private static void BindDataSteps(AppContext context, Action done)
        {
            context.injectionBinder.Bind<IdentitySignal>().ToSingleton();
            context.commandBinder.Bind<IdentitySignal>().To<UpdateIdentityCommand>();
            context.injectionBinder.Bind<DataStepsSignal>().ToSingleton();
            context.commandBinder.Bind<DataStepsSignal>().InSequence()
                .To<LaunchSoundManagerCommand>()
                .To<BravoNor.Quests.LoadLocalQuestProgressCommand>()
                .To<BravoNor.CopernicusEvents.InitializeCopernicusCommand>()
                .To<BravoNor.CopernicusEvents.InitializeUIBehaviorTrackersCommand>()
                .To<BravoNor.NetworkRequest.UpdateSpkiHashCacheCommand>()
                .To<InitializePlayerDataCommand>()
                .To<LoadPackDataCommand>()
                .To<LoadPackArtMapCommand>()
                .To<LoadAllCardDataCommand>()
                .To<BravoNor.Inventory.InitializeNewPlayerInventoryCommand>()
                .To<BravoNor.Decks.ConvertCustomDeckListsToPlayerDecksCommand>()
                .OnCompletion(new strange.extensions.command.api.ExecuteActionCommandBindingCompletionHandler(done));
        }

        public static global::GameServer.GameServer StartServer()
        {
            return global::GameServer.GameServer.Start(Path.Combine(Root(), "Assets", "Resources", "DataAssets", "Quests", "QuestDefinitions"));
        }

        public static AppClient Start(string work, global::GameServer.GameServer server)
        {
            return new AppClient(work, server);
        }

        public T Get<T>()
        {
            return Context.injectionBinder.GetInstance<T>();
        }

        // The screen the store and pack opening are reached from (its view is a prefab, not shipped).
        public void ShowLandingScreen()
        {
            var landing = Get<BravoNor.Common.PrefabListLoadableScreen>();
            landing.Name = "LandingScreen";
            landing.PrefabPaths.Add("Prefabs/UI/LandingScreen/LandingScreen");
            Get<BravoNor.Common.ScreenLoader>().ReplaceScreenAsync(landing);
            RunFrames(5);
        }

        public void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++) EngineLoop.Step();
        }

        // The player's inventory synced with the game's server, as the client's sync step runs it.
        public void SyncInventory()
        {
            // A sync the program began is let end first (its batch is kept on the device until the
            // server answers): a second one started meanwhile resends that batch, not the delta.
            RunUntil(() => !Get<BravoNor.Inventory.LocalPlayerInventorySyncPersister>().FileExists());
            bool? synced = null;
            Get<SyncPlayerInventorySignal>().Dispatch(new SyncRequest(ok => synced = ok) { LevelRequired = BravoNor.Engine.Utilities.SyncLevelRequired.AlwaysTry });
            RunUntil(() => synced.HasValue);
        }

        public void RunUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(15))
            {
                EngineLoop.Step();
                Thread.Sleep(2);
            }
        }

        public void Dispose()
        {
            StopSocialListening();
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            strange.extensions.context.impl.Context.firstContext = null;
            SynchronizationContext.SetSynchronizationContext(Previous);
        }

        // The social wrapper is one for the process, set up once a program's social start has run:
        // an earlier run's stops listening to the platform's sign-in, as when the program goes offline.
        private static void StopSocialListening()
        {
            try { IxlaRiaWrapper.Instance.RemoveNexusStatusUpdateListener(); }
            catch (Exception) { }
        }

        // A save that the program's background work began may still be landing in the folder.
        public static void DeleteFolder(string folder)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    if (Directory.Exists(folder)) Directory.Delete(folder, true);
                    return;
                }
                catch (IOException) when (attempt < 20)
                {
                    Thread.Sleep(50);
                }
            }
        }

        public static string Root()
        {
            for (var dir = new DirectoryInfo(System.AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "BravoNor.csproj"))) return dir.FullName;
            throw new DirectoryNotFoundException("BravoNor.csproj");
        }
    }
}
