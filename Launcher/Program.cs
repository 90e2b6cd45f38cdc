using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Launcher
{
    // The host's part: what the engine does when it opens the first scene. It sets the data folders,
    // makes the root GameObject, adds the root view and runs the frame loop; the log goes to standard output.
    public static class Program
    {
        private const string DefaultRootView = "BravoNor.Application.AppRoot";
        private const int DefaultFrames = 300;

        // What the first scene holds beside AppRoot on the root object: the components AppContext
        // looks up there (AppContext.BindComponents). The editor-only identity component is not in
        // a device build's scene.
        public static readonly string[] AppRootSceneComponents =
        {
            "BravoNor.UnityLevelLoader",
            "BravoNor.Common.HeroesCopernicusComponent",
            "BravoNor.Common.HeroesGatsComponent",
            "BravoNor.Swrve.HeroesSwrveComponent",
            "BravoNor.LocalNotifications.HeroesLocalNotificationComponent",
            "BravoNor.Quests.HeroesQuestSettingsComponent",
            "BravoNor.Application.InputNotifierComponent",
            "BravoNor.Common.AsyncSchedulerComponent",
            "BravoNor.Common.AutoGUISoundEventGenerator",
            "BravoNor.Game.CameraController",
            "BravoNor.Common.HeroesGatsConfig",
            "BravoNor.Utilities.DebugCanvasRoot",
        };

        // The first scene's camera, tagged as the main one, which the game's camera code sizes and moves.
        public static GameObject MakeMainCamera()
        {
            var camera = new GameObject("Main Camera", typeof(Camera), Assembly.Load("BravoNor").GetType("BravoNor.Game.CameraResizer", true));
            camera.tag = "MainCamera";
            return camera;
        }

        // As when a scene loads: the root object with its root view and, in AppRoot's scene, the
        // components that scene holds beside it; every component is on the object before any of them wakes.
        public static Component OpenFirstScene(string name, Type rootView, bool sceneComponents)
        {
            Assembly game = Assembly.Load("BravoNor");
            var rootObject = new GameObject(name);
            rootObject.SetActive(false);
            Component view = rootObject.AddComponent(rootView);
            Prefabs.Declare();
            // The test roots' sound engine prefab (not shipped) holds the sound manager with its bank and music managers.
            EngineLoop.PrefabContents["Prefabs/Audio/SoundEngine"] = prefab => { prefab.AddComponent<SoundBankManager>(); prefab.AddComponent<MusicManager>(); prefab.AddComponent<SoundManager>(); };
            rootView.GetField("SoundEnginePrefab")?.SetValue(view, Resources.Load<GameObject>("Prefabs/Audio/SoundEngine"));
            if (sceneComponents)
                foreach (string componentName in AppRootSceneComponents)
                {
                    Type component = game.GetType(componentName);
                    if (component == null) Console.Error.WriteLine("Scene component " + componentName + " is not in the BravoNor assembly; left out.");
                    else rootObject.AddComponent(component);
                }
            if (sceneComponents)
            {
                // The scene's Inspector value, and its ad client (started by the game) under the root.
                rootObject.GetComponent<BravoNor.Quests.HeroesQuestSettingsComponent>().QuestsEnabled = true;
                var draper = new GameObject("Draper");
                draper.SetActive(false);
                draper.AddComponent<LanroNix.Draper>();
                draper.AddComponent<LanroNix.DraperClient.DraperNativeCanvasAdProvider>();
                draper.transform.SetParent(rootObject.transform);
            }
            // The prefabs' part: the age gate prefab holds its view, with the field the player enters an age in.
            EngineLoop.PrefabContents["Prefabs/Startup/AgeGateScreen"] = prefab =>
                prefab.AddComponent<BravoNor.AgeGate.AgeGateScreenView>().AgeInput = prefab.AddComponent<UnityEngine.UI.InputField>();
            if (rootView == typeof(BravoNor.Application.AppTestRoot)) HoldTestScene();
            rootObject.SetActive(true);
            return view;
        }

        // AppTestRoot's scene: the "GameConfig" object with its TestGameConfig, whose Inspector values
        // give each side's simple deck a few shipped cards (heroes and boards are the data's fallbacks);
        // the test game screen's prefab (not shipped) holds the game's test root, and under it the game UI.
        public static void HoldTestScene()
        {
            var data = new BravoNor.Game.TestGameConfigData();
            for (int card = 1; card <= 6; card++)
            {
                data.PlantDeckSimple.CardEntries.Add(new BravoNor.Game.CardEntry { CardGuid = card });
                data.ZombieDeckSimple.CardEntries.Add(new BravoNor.Game.CardEntry { CardGuid = card + 6, Faction = BravoNor.Engine.FactionType.Zombies });
            }
            new GameObject("GameConfig").AddComponent<BravoNor.Game.TestGameConfig>().GameConfig = data;
            EngineLoop.PrefabContents["Prefabs/UI/Game/PVEGameTest"] = prefab =>
            {
                prefab.AddComponent<BravoNor.Game.GameTestRoot>();
                var ui = new GameObject("GameUI");
                ui.transform.SetParent(prefab.transform, false);
                AutomatedGame.HoldBoard(ui);
            };
        }

        // AppTestRoot's run: the frames run until the game context that the test game prefab's root
        // starts has begun its match (StartGameSignal, sent by the game screen once shown) and dealt
        // both hands. That context, or null if not within the frames.
        public static BravoNor.Game.GameContext RunToTestMatch(int frames)
        {
            BravoNor.Game.GameContext game = null;
            bool begun = false;
            for (int frame = 0; frame < frames && !EngineLoop.QuitRequested && !(begun && HandSizes(game).All(cards => cards > 0)); frame++)
            {
                EngineLoop.Step();
                var root = game == null ? UnityEngine.Object.FindObjectOfType<BravoNor.Game.GameTestRoot>() : null;
                if (root == null || root.context == null) continue;
                game = (BravoNor.Game.GameContext)root.context;
                game.GetStartGameSignal().AddOnce(() => begun = true);
            }
            return begun && HandSizes(game).All(cards => cards > 0) ? game : null;
        }

        // The number of cards in the local player's hand and in the opponent's.
        public static int[] HandSizes(BravoNor.Game.GameContext game)
        {
            var model = game.injectionBinder.GetInstance<GameModel>();
            var entities = game.injectionBinder.GetInstance<BravoNor.Engine.EntityModel>();
            return new[] { model.LocalPlayerId, model.OpponentPlayerId }.Select(player => entities.GetEntityById(player) == null ? 0
                : entities.GetEntityById(player).GetHandEntityFromPlayer(entities)?.GetComponent<BravoNor.Engine.Components.Hand>().CardIds.Count ?? 0).ToArray();
        }

        // A build with cheats on: the build's define symbols, which the program reads through
        // DefineReader (its defaults are a device build's: cheats off).
        private class CheatsBuildDefines : BravoNor.Application.DefineReader
        {
            public override bool IsCheatsEnabled() { return true; }
        }

        public static void PlayCheatsBuild()
        {
            typeof(BravoNor.Application.DefineReader).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new CheatsBuildDefines());
        }

        public static int Main(string[] args)
        {
            if (args.Contains("--cheats"))
            {
                PlayCheatsBuild();
                args = args.Where(arg => arg != "--cheats").ToArray();
            }
            string rootViewName = args.Length > 0 ? args[0] : DefaultRootView;
            int frames = args.Length > 1 ? int.Parse(args[1]) : DefaultFrames;

            string root = FindRepositoryRoot();
            string work = Path.Combine(Path.GetTempPath(), "BravoNor");
            EngineLoop.SetFolders(Path.Combine(root, "Assets"), Path.Combine(work, "persistent"), Path.Combine(work, "cache"));
            EngineLoop.Paced = true;
            // The game's servers: the stand-in on loopback, at the port the shipped remote settings
            // name (a free one if that is taken); the client's server setting points at it.
            var server = GameServer.GameServer.Start(Path.Combine(root, "Assets", "Resources", "DataAssets", "Quests", "QuestDefinitions"), SettingsPort(root));
            PlayerPrefs.SetString("pvpUrlKey", server.BaseUrl);
            PlayerPrefs.Save();
            // The log server's host (the uploader's fixed address) points at the stand-in too.
            BestHTTP.HTTPManager.HostAddresses[new Uri(BravoNor.Common.LogUploader.BASE_URL).Host] = new Uri(server.BaseUrl);

            Assembly game = Assembly.Load("BravoNor");
            Type rootView = game.GetType(rootViewName) ?? game.GetTypes().FirstOrDefault(t => t.Name == rootViewName);
            if (rootView == null || !typeof(MonoBehaviour).IsAssignableFrom(rootView))
            {
                Console.Error.WriteLine("No root view named " + rootViewName + " in the BravoNor assembly.");
                return 1;
            }
            if (typeof(BravoNor.Game.BaseGameRoot).IsAssignableFrom(rootView))
            {
                Console.Error.WriteLine(rootView.Name + " is not a first-scene root: it is in the game prefabs that AppRoot's game screen loads.");
                return 1;
            }

            if (rootView == typeof(BravoNor.Cheats.Automation.AutomatedGamePlayerRoot))
            {
                Console.WriteLine("Starting " + rootView.FullName + " until a hero loses");
                int result = AutomatedGame.Run(args.Length > 1 ? frames : AutomatedGame.MaxFrames);
                EngineLoop.Shutdown();
                server.Dispose();
                return result;
            }

            Console.WriteLine("Starting " + rootView.FullName + " for " + frames + " frames");
            // The player signed in on the device, and each prefab the program puts up (a blank stands in for it).
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona { personaId = "1001", displayName = "Player" }, "token-1001");
            EngineLoop.PlaceholderLoaded += path => Console.WriteLine("A blank stands in for prefab " + path);
            MakeMainCamera();
            OpenFirstScene(rootView.Name, rootView, rootView.Namespace == "BravoNor.Application"); // AppRoot's and the test roots' scenes
            if (rootView == typeof(BravoNor.Application.AppTestRoot))
            {
                BravoNor.Game.GameContext match = RunToTestMatch(frames);
                Console.WriteLine(match == null ? "The test match did not begin within " + frames + " frames."
                    : "The test match begins (StartGameSignal); hands dealt: " + string.Join(", ", HandSizes(match)) + " cards (local player, opponent).");
            }
            int run = Time.frameCount + EngineLoop.RunFrames(frames - Time.frameCount);
            bool quit = EngineLoop.QuitRequested;
            EngineLoop.Shutdown();
            server.Dispose();
            Console.WriteLine(run + " frames run" + (quit ? ", the application quit" : ""));
            return 0;
        }

        // The port of the servers' address in the shipped remote settings.
        public static int SettingsPort(string root)
        {
            string settings = File.ReadAllText(Path.Combine(root, "Assets", "Resources", "defaultAndroidGatsConfig.json"));
            var address = System.Text.RegularExpressions.Regex.Match(settings, "\"MultiplayerBaseUrlLive\"\\s*:\\s*\"([^\"]+)\"");
            return address.Success ? new Uri(address.Groups[1].Value).Port : 0;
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
