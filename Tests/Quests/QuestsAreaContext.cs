/*
 * Boots a strange context for tests and lets the caller add bindings of its own. Start resets the
 * engine loop, points its folders at the repository's Assets and a new temporary directory, puts a
 * ContextView on a new GameObject and starts the context, which calls mapBindings. mapBindings
 * binds the shared services cross-context, then runs the caller's map action last. TestClock,
 * MemoryLocalData and UnsetRemoteConfig are the clock, local data and remote config bound there.
 */
using System;
using System.IO;
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Tests.Quests
{
    // The game's BaseContext with the services the quest, progression, daily battle and local
    // note jobs read, bound as the game's binders bind them. The host's clock, remote config and
    // local save file are the test's own: a clock the test moves, remote config with nothing set
    // (every property answers its default) and local data kept in memory.
    public class QuestsAreaContext : BaseContext
    {
        public readonly TestClock Clock = new TestClock();
        /// <summary>
        /// The caller's own bindings, run after every binding in mapBindings so its services can
        /// inject the ones bound there.
        /// </summary>
        private readonly Action<QuestsAreaContext> Map;

        public QuestsAreaContext(MonoBehaviour view, Action<QuestsAreaContext> map) : base(view, true)
        {
            Map = map;
        }

        public static QuestsAreaContext Start(Action<QuestsAreaContext> map)
        {
            EngineLoop.Reset();
            // Clearing the static first context lets this context become the first again, so its
            // cross-context bindings are held here and not by a context left from an earlier test.
            firstContext = null;
            // FindRoot returns null when no BravoNor.csproj is found above the base directory, and
            // Path.Combine then throws.
            string data = Path.Combine(FindRoot(), "Assets");
            // A GUID in "N" format gives each start its own empty directory, used for both
            // writable folders below.
            string temp = Path.Combine(Path.GetTempPath(), "quests-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            EngineLoop.SetFolders(data, temp, temp);
            var root = new GameObject("app").AddComponent<ContextView>();
            var context = new QuestsAreaContext(root, map);
            root.context = context;
            // The context's start runs mapBindings, so Map must already be set by the constructor.
            context.Start();
            return context;
        }

        /// <summary>
        /// Walks up from the base directory one parent at a time; GetDirectoryName returns null
        /// above the drive root, which ends the loop.
        /// </summary>
        private static string FindRoot()
        {
            string dir = System.AppContext.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "BravoNor.csproj")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        /// <summary>
        /// Resolves through the injection binder, so a type bound as a singleton gives the same
        /// instance on every call.
        /// </summary>
        public T Get<T>()
        {
            return injectionBinder.GetInstance<T>();
        }

        protected override Signal GetStartSignal()
        {
            return injectionBinder.GetInstance<StartSignal>();
        }

        protected override void mapBindings()
        {
            injectionBinder.Bind<StartSignal>().ToSingleton();
            injectionBinder.Bind<ContextAddedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ContextRemovedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ChannelLogger>().To<NullLogger>().ToSingleton().CrossContext();
            // Bound to the one TestClock instance, so a test that assigns Clock.Now changes what
            // every injected DateTimeFactory reads.
            injectionBinder.Bind<DateTimeFactory>().ToValue(Clock).CrossContext();
            injectionBinder.Bind<GatsClientInterface>().To<UnsetRemoteConfig>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalDataProvider>().To<MemoryLocalData>().ToSingleton().CrossContext();
            // As ApplicationBinder binds them.
            injectionBinder.Bind<StringLoader>().To<ResourceStringLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<DebugConfig>().To<NoCheatsConfig>().ToSingleton().CrossContext();
            // The shipped data is read from Resources, as the resource loader does when asset
            // bundles are off; the scheduler is the component AppContext puts on the root.
            injectionBinder.Bind<ResourceLoader>().To<UnityResourceLoader>().ToSingleton().CrossContext();
            // The scheduler component is added to the context view's GameObject, the root built in
            // Start.
            injectionBinder.Bind<AsyncScheduler>().ToValue(((GameObject)contextView).AddComponent<AsyncSchedulerComponent>()).CrossContext();
            injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Engine.Utilities.IRoutineRunner>().To<BravoNor.Utilities.RoutineRunner>().ToSingleton().CrossContext();
            Map(this);
        }

        public class StartSignal : Signal
        {
        }
    }

    public class TestClock : DateTimeFactory
    {
        /// <summary>
        /// UtcNow returns this value unchanged, so time stands still until a test assigns it.
        /// </summary>
        public DateTime Now = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);

        public DateTime UtcNow()
        {
            return Now;
        }
    }

    public class MemoryLocalData : LocalDataProvider
    {
        private LocalData Data = new LocalData();
        /// <summary>
        /// Counts persist requests; nothing is written to disk.
        /// </summary>
        public int Persisted;

        public LocalData GetLocalData()
        {
            return Data;
        }

        public void PersistLocalData()
        {
            Persisted++;
        }

        public void ResetAndPersistLocalData()
        {
            // A reset replaces the data with a fresh LocalData and counts as one more persist.
            Data = new LocalData();
            Persisted++;
        }
    }

    /// <summary>
    /// Every property getter returns the default its caller passes, IsInitialized reports true and
    /// GetGats returns null.
    /// </summary>
    public class UnsetRemoteConfig : GatsClientInterface
    {
        public Signal RefreshSignal { get; } = new Signal();
        public void Initialize(GatsKeyProvider keyProvider) { }
        public bool IsInitialized() { return true; }
        public void Update() { }
        public LanroNix.Utilities.GATSClient GetGats() { return null; }
        public string GetLocalFilePath() { return string.Empty; }
        public double GetSamplingValueFor(string key) { return 0; }
        public float GetFloatProperty(string key, float defaultValue) { return defaultValue; }
        public int GetIntegerProperty(string key, int defaultValue) { return defaultValue; }
        public bool GetBooleanProperty(string key, bool defaultValue) { return defaultValue; }
        public string GetStringProperty(string key, string defaultValue) { return defaultValue; }
        public string GetEnvironmentStringProperty(string key, string defautValue) { return defautValue; }
        public int GetEnvironmentIntegerProperty(string key, int defautValue) { return defautValue; }
        public bool GetEnvironmentBooleanProperty(string key, bool defautValue) { return defautValue; }
    }
}
