using System;
using System.IO;
using System.Text.RegularExpressions;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using strange.extensions.injector.api;
using UnityEngine;
using AppContext = BravoNor.Application.AppContext;
using ContextView = strange.extensions.context.impl.ContextView;

namespace BravoNor.Tests.GameServer
{
    // The launched program against the server stand-in: the client's server setting pointed at the
    // stand-in as the launcher points it, the remote settings as the settings server hands them to
    // the device (the shipped defaults, with the servers' address at the stand-in), a persona signed
    // in as a player would have, and AppContext started on the root object as AppRoot starts it,
    // run through its boot chain.
    internal class Program : IDisposable
    {
        public readonly AppContext Context;
        private bool Booted;

        // The boot's first full sync of the player's data done: the player is marked as created.
        private bool Synced()
        {
            return Get<BravoNor.Identity.IdentityProvider>().HasIdentity()
                && Get<BravoNor.LocalDataStore.LocalDataProvider>().GetLocalData().PlayerDataLevel >= BravoNor.Engine.Data.PlayerDataLevel.PlayerCreated;
        }

        private readonly System.Threading.SynchronizationContext Previous = System.Threading.SynchronizationContext.Current;

        public Program(StandIn standIn, string personaId)
        {
            // The program runs on the engine's main thread, whose context delivers the servers'
            // answers; the test runner's context is put back when the program is torn down.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            EngineLoop.Step();
            PlayerPrefs.SetString("pvpUrlKey", standIn.Server.BaseUrl);
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona { personaId = personaId, displayName = personaId }, "token-" + personaId);
            BravoNor.Launcher.Program.MakeMainCamera();
            var view = (ContextView)BravoNor.Launcher.Program.OpenFirstScene("AppRoot", typeof(ContextView), true);
            strange.extensions.context.impl.Context.firstContext = null;
            this.Context = new AppContext(view, true);
            this.Context.OnMapBindings = context =>
            {
                context.injectionBinder.GetInstance<HideInitScreenSignal>().AddListener(() => Booted = true);
                string settings = File.ReadAllText(Path.Combine(UnityEngine.Application.dataPath, "Resources", "defaultAndroidGatsConfig.json"));
                string path = context.injectionBinder.GetInstance<GatsClientInterface>().GetLocalFilePath();
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, Regex.Replace(settings, "http://127\\.0\\.0\\.1:[0-9]+", standIn.Server.BaseUrl));
            };
            view.context = this.Context;
            this.Context.Start();
            // The boot chain runs to its end, or at least through the player's data synced with the
            // server and the steps after it that start on their own.
            int settled = 0;
            StandIn.RunFramesUntil(() => Booted || (Synced() && ++settled > 100));
            if (!Synced()) throw new InvalidOperationException("the boot chain did not sync the player's data");
        }

        public T Get<T>()
        {
            return Context.injectionBinder.GetInstance<T>();
        }

        public void Dispose()
        {
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            EngineLoop.Shutdown();
            strange.extensions.context.impl.Context.firstContext = null;
            System.Threading.SynchronizationContext.SetSynchronizationContext(Previous);
        }
    }
}
