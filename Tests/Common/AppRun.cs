using System;
using System.IO;
using strange.extensions.context.impl;
using UnityEngine;
using AppContext = BravoNor.Application.AppContext;

namespace BravoNor.Tests.Common
{
    // AppContext made and started on the root object as AppRoot does, with the components the
    // first scene holds there (as Tests/Boot/BootChainTests.cs starts it), run a few frames.
    internal sealed class AppRun : IDisposable
    {
        public readonly AppContext Context;
        public readonly GameObject Root;
        private readonly string Work = Path.Combine(Path.GetTempPath(), "BravoNorCommon" + Guid.NewGuid().ToString("N"));

        private readonly System.Threading.SynchronizationContext Previous = System.Threading.SynchronizationContext.Current;

        public AppRun()
        {
            // The test's thread is the engine's main thread while the program runs: the web
            // callbacks come on its frames.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            EngineLoop.Reset();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "BravoNor.csproj"))) dir = Path.GetDirectoryName(dir);
            EngineLoop.SetFolders(Path.Combine(dir, "Assets"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
            BravoNor.Launcher.Program.MakeMainCamera();
            var view = (ContextView)BravoNor.Launcher.Program.OpenFirstScene("AppRoot", typeof(ContextView), true);
            Root = view.gameObject;
            strange.extensions.context.impl.Context.firstContext = null;
            Context = new AppContext(view, true);
            view.context = Context;
            Context.Start();
            Frames(5);
        }

        public T Get<T>()
        {
            return Context.injectionBinder.GetInstance<T>();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++) EngineLoop.Step();
        }

        // The player's identity, as the boot chain's identity step sets it once a persona is signed in.
        public void SignedIn()
        {
            Get<BravoNor.Identity.IdentityProvider>().SetIdentity("1001", "token-1001");
        }

        // What the boot chain's identity, player data, sound and telemetry steps leave for the
        // screens shown after it: the player's identity, the player's record loaded, the sound
        // manager launched (by the chain's own command), telemetry started.
        public void Booted()
        {
            SignedIn();
            Get<BravoNor.Identity.UserService>().LoadUser();
            var launchSound = new BravoNor.Application.LaunchSoundManagerCommand();
            Context.injectionBinder.injector.Inject(launchSound);
            launchSound.Execute();
            Get<BravoNor.CopernicusEvents.InitializeCopernicusSignal>().Dispatch();
        }

        public void Dispose()
        {
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            strange.extensions.context.impl.Context.firstContext = null;
            System.Threading.SynchronizationContext.SetSynchronizationContext(Previous);
            // A save that the program's background work began may still be landing.
            Decks.AppClient.DeleteFolder(Work);
        }
    }
}
