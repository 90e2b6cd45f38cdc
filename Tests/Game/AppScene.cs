using System;
using System.IO;
using strange.extensions.context.impl;
using UnityEngine;

namespace BravoNor.Tests.Game
{
    // The engine stand-in's folders for a test that starts the app context: the shipped data and
    // a persistent and cache folder of its own; the loop and the first context are cleared after.
    public abstract class AppScene : IDisposable
    {
        private readonly string Work = Path.Combine(Path.GetTempPath(), "app-scene-" + Guid.NewGuid().ToString("N"));

        protected AppScene()
        {
            EngineLoop.Reset();
            Context.firstContext = null;
            var root = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "BravoNor.csproj"))) root = root.Parent;
            EngineLoop.SetFolders(Path.Combine(root.FullName, "001_BravoNor"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
        }

        public void Dispose()
        {
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            Context.firstContext = null;
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
        }
    }
}
