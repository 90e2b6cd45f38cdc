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
    // The program's own context, made and started on the root object as AppRoot does (the root
    // view, the first scene's components, AppContext, its start signal). The host's clock is the
    // test's: a clock the test moves. The player is signed in, and the boot's steps that load the
    // player's local data, the card list, the quest settings and progress and the campaign run.
    internal sealed class App : IDisposable
    {
        private class LocalBootStepsSignal : Signal
        {
        }

        public readonly TestClock Clock = new TestClock();
        public readonly AppContext Context;
        private readonly string Work = Path.Combine(Path.GetTempPath(), "BravoNorQuests" + Guid.NewGuid().ToString("N"));

        public App(string playerId = "1001")
        {
            EngineLoop.Reset();
            EngineLoop.SetFolders(Path.Combine(RepositoryRoot(), "001_BravoNor"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
            var rootObject = new GameObject("AppRoot");
            rootObject.SetActive(false);
            var view = rootObject.AddComponent<ContextView>();
            foreach (string name in BravoNor.Launcher.Program.AppRootSceneComponents)
                rootObject.AddComponent(typeof(AppContext).Assembly.GetType(name, true));
            rootObject.SetActive(true);
            strange.extensions.context.impl.Context.firstContext = null;
            Context = new AppContext(view, true);
            Context.OnMapBindings = c =>
            {
                c.injectionBinder.Bind<DateTimeFactory>().ToValue(Clock).CrossContext();
                c.injectionBinder.Bind<LocalBootStepsSignal>().ToSingleton();
                c.commandBinder.Bind<LocalBootStepsSignal>()
                    .To<BravoNor.Application.LoadAllCardDataCommand>()
                    .To<BravoNor.Quests.LoadLocalQuestProgressCommand>()
                    .To<BravoNor.Utilities.LoadProgressionDataCommand>()
                    .To<BravoNor.Utilities.LoadQuestSettingsCommand>()
                    .InSequence();
            };
            view.context = Context;
            Context.Start();
            // The platform's sign-in signs nobody in of its own accord: the player is signed in
            // by the test's own call.
            Get<BravoNor.Identity.IdentityProvider>().SetIdentity(playerId, "token-" + playerId);
            // The player's user and inventory, loaded as the boot's player data step loads them.
            Get<BravoNor.Identity.UserService>().LoadUser();
            Get<PlayerInventoryHolder>().SetLocalPlayerInventory(Get<LocalPlayerInventoryPersister>().LoadOrCreate());
            Get<PlayerInventoryDeltaHolder>().SetLocalPlayerInventory(Get<LocalPlayerInventoryDeltaPersister>().LoadOrCreate());
            Get<LocalBootStepsSignal>().Dispatch();
            // The first frame: the scene's components start.
            EngineLoop.Step();
        }

        public T Get<T>()
        {
            return Context.injectionBinder.GetInstance<T>();
        }

        public void Dispose()
        {
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            strange.extensions.context.impl.Context.firstContext = null;
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
        }

        private static string RepositoryRoot()
        {
            for (var dir = new DirectoryInfo(System.AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "BravoNor.csproj"))) return dir.FullName;
            throw new DirectoryNotFoundException("BravoNor.csproj");
        }
    }
}
