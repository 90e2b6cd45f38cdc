using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BravoNor.Launcher
{
    // The host's part: what the engine does when it opens the first scene. It sets the data folders,
    // makes the root GameObject, adds the root view and runs the frame loop; the log goes to standard output.
    public static class Program
    {
        private const string DefaultRootView = "BravoNor.Application.AppRoot";
        private const int DefaultFrames = 300;

        public static int Main(string[] args)
        {
            string rootViewName = args.Length > 0 ? args[0] : DefaultRootView;
            int frames = args.Length > 1 ? int.Parse(args[1]) : DefaultFrames;

            string root = FindRepositoryRoot();
            string work = Path.Combine(Path.GetTempPath(), "BravoNor");
            EngineLoop.SetFolders(Path.Combine(root, "001_BravoNor"), Path.Combine(work, "persistent"), Path.Combine(work, "cache"));
            EngineLoop.Paced = true;

            Assembly game = Assembly.Load("BravoNor");
            Type rootView = game.GetType(rootViewName) ?? game.GetTypes().FirstOrDefault(t => t.Name == rootViewName);
            if (rootView == null || !typeof(MonoBehaviour).IsAssignableFrom(rootView))
            {
                Console.Error.WriteLine("No root view named " + rootViewName + " in the BravoNor assembly.");
                return 1;
            }

            Console.WriteLine("Starting " + rootView.FullName + " for " + frames + " frames");
            var rootObject = new GameObject(rootView.Name);
            rootObject.AddComponent(rootView);
            int run = EngineLoop.RunFrames(frames);
            bool quit = EngineLoop.QuitRequested;
            EngineLoop.Shutdown();
            Console.WriteLine(run + " frames run" + (quit ? ", the application quit" : ""));
            return 0;
        }

        // The folder holding BravoNor.csproj, found upwards from the program or the current folder.
        private static string FindRepositoryRoot()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    if (File.Exists(Path.Combine(dir.FullName, "BravoNor.csproj"))) return dir.FullName;
            return Directory.GetCurrentDirectory();
        }
    }
}
