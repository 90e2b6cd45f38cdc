using System;
using System.IO;
using strange.extensions.context.impl;
using UnityEngine;

namespace BravoNor.Tests.Game
{
    // The engine stand-in's folders for a test that starts the app context: the shipped data and
    // a persistent and cache folder of its own; the loop and the first context are cleared after,
    // and the device's player signed out.
    public abstract class AppScene : IDisposable
    {
        private readonly string Work = Path.Combine(Path.GetTempPath(), "app-scene-" + Guid.NewGuid().ToString("N"));

        // The test runner's context, which the host sets aside while the program runs.
        private readonly System.Threading.SynchronizationContext Previous = System.Threading.SynchronizationContext.Current;

        protected AppScene()
        {
            Open();
        }

        // As when the program starts again on the same device.
        protected void Open()
        {
            EngineLoop.Reset();
            Context.firstContext = null;
            var root = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "BravoNor.csproj"))) root = root.Parent;
            EngineLoop.SetFolders(Path.Combine(root.FullName, "Assets"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
        }

        protected void Close()
        {
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            Context.firstContext = null;
        }

        public void Dispose()
        {
            Close();
            System.Threading.SynchronizationContext.SetSynchronizationContext(Previous);
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
        }
    }
}
