using System;
using System.IO;
using AppContext = BravoNor.Application.AppContext;
using strange.extensions.context.impl;
using UnityEngine;

namespace BravoNor.Tests.Social
{
    // The program's start as Tests/Boot/BootChainTests.cs makes it: the first scene's main camera,
    // AppContext on the root object with the first scene's components, the game's servers up, a persona signed in as a player
    // would have, then frames.
    internal sealed class AppStart : IDisposable
    {
        private readonly string Work = Path.Combine(Path.GetTempPath(), "BravoNorSocial" + Guid.NewGuid().ToString("N"));

        public readonly AppContext Context;

        public readonly GameObject Root;

        private readonly System.Threading.SynchronizationContext Previous;

        // The game's servers' stand-in, at a free port the client's settings point at.
        public readonly global::GameServer.GameServer Server = global::GameServer.GameServer.Start();

        public AppStart(string displayName = "Tester")
        {
            // The engine loop's own synchronization context runs the web callbacks on its frames;
            // the test thread's own is put back at the end.
            Previous = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            EngineLoop.Reset();
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BravoNor.csproj"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            EngineLoop.SetFolders(Path.Combine(root, "Assets"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
            BravoNor.Launcher.Program.MakeMainCamera();
            var view = (ContextView)BravoNor.Launcher.Program.OpenFirstScene("AppRoot", typeof(ContextView), true);
            Root = view.gameObject;
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona { personaId = "1001", displayName = displayName }, "token-1001");
            strange.extensions.context.impl.Context.firstContext = null;
            Context = new AppContext(view, true);
            PlayerPrefs.SetString("pvpUrlKey", Server.BaseUrl);
            Context.OnMapBindings = c => BravoNor.Tests.Quests.App.PointRemoteSettingsAt(c, Server.BaseUrl);
            view.context = Context;
            Context.Start();
        }

        public T Get<T>() { return Context.injectionBinder.GetInstance<T>(); }

        // Runs frames until the condition holds (or the frames run out); says whether it held. The
        // frames leave the web requests' worker threads a little time, as a device's frames do.
        public bool RunUntil(Func<bool> condition, int frames = 1200)
        {
            for (int frame = 0; frame < frames && !condition(); frame++)
            {
                EngineLoop.Step();
                System.Threading.Thread.Sleep(1);
            }
            return condition();
        }

        public void Dispose()
        {
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            EngineLoop.Shutdown();
            Server.Dispose();
            EngineLoop.Reset();
            strange.extensions.context.impl.Context.firstContext = null;
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
            System.Threading.SynchronizationContext.SetSynchronizationContext(Previous);
        }
    }
}
