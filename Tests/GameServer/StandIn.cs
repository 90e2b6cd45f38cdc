/*
 * Starts the game server on a free loopback address with the quest definitions from the
 * repository's Assets folder, then prepares the engine loop with a private temporary folder and
 * builds one routine runner and main-thread action router. CreateClient gives each player a
 * separate injection binder that shares that runner, router and context view, so every client's
 * answers are delivered on the same frames. The constructor has to run before CreateClient, and
 * RunFramesUntil is what pumps those frames. Dispose stops the server, resets the loop and deletes
 * the folder.
 */
using System;
using System.IO;
using System.Threading;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.Core.Serialization;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;
using IxlaRia;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using UnityEngine;

namespace BravoNor.Tests.GameServer
{
    // The game's server stand-in started on loopback, the engine's frame loop that delivers its
    // answers, and clients bound as the client's network and PvP binders bind them.
    internal class StandIn : IDisposable
    {
        /// <summary>
        /// Gives a client a fixed identity and a token built from it, so "bob" gets "token-bob";
        /// HasIdentity returns true for any id.
        /// </summary>
        private class Persona : AuthedIdentityProvider, AuthTokenProvider
        {
            private readonly string Id;
            public Persona(string id) { Id = id; }
            public string GetIdentity() { return Id; }
            public bool HasIdentity() { return true; }
            public string GetCurrentAuthToken() { return "token-" + Id; }
        }

        public readonly global::GameServer.GameServer Server;
        private readonly IActionRouter Router;
        private readonly RoutineRunner Runner;
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no hyphens) keeps each instance's folder distinct;
        /// it serves as both the persistent and cache folder and is deleted recursively in Dispose.
        /// </summary>
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured as the field is initialized, so it is the test framework's context at
        /// construction and is put back at the end of the constructor.
        /// </summary>
        private readonly SynchronizationContext Previous = SynchronizationContext.Current;

        public StandIn()
        {
            Server = global::GameServer.GameServer.Start(Path.Combine(DataPath(), "Resources", "DataAssets", "Quests", "QuestDefinitions"));
            // The log server's host points at the stand-in, as the launcher points it.
            BestHTTP.HTTPManager.HostAddresses[new Uri(LogUploader.BASE_URL).Host] = new Uri(Server.BaseUrl);
            // The client runs inside the engine's frame loop, whose context delivers the answers.
            SynchronizationContext.SetSynchronizationContext(null);
            // Reset comes before SetFolders so the loop starts from a cleared state and then gets
            // this instance's folders before its first step.
            EngineLoop.Reset();
            Directory.CreateDirectory(Folder);
            EngineLoop.SetFolders(DataPath(), Folder, Folder);
            EngineLoop.Step();
            // The runner and router are made once here and bound into every client, so all
            // clients' actions queue on one context view.
            Runner = new RoutineRunner { ContextView = new GameObject("context") };
            Runner.PostConstruct();
            var router = new MainThreadActionRouter { RoutineRunner = Runner };
            router.Initialize();
            Router = router;
            // The test framework's own work goes on in its context outside the test's steps.
            SynchronizationContext.SetSynchronizationContext(Previous);
        }

        /// <summary>
        /// The server is disposed before the loop is reset, and the folder is deleted last,
        /// recursively, with whatever the clients wrote into it.
        /// </summary>
        public void Dispose()
        {
            Server.Dispose();
            EngineLoop.Reset();
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Each call builds a new binder for one player; only the router, runner, context view and
        /// server address are shared, while the sync coordinator comes from the caller.
        /// </summary>
        public IInjectionBinder CreateClient(string playerId, ISyncCoordinator sync)
        {
            // The test's thread is the engine's main thread while the clients run.
            SynchronizationContext.SetSynchronizationContext(null);
            EngineLoop.Step();
            var binder = new InjectionBinder();
            // The binder binds itself and its injector so the classes it makes can resolve further
            // dependencies from the same binder.
            binder.Bind<IInjectionBinder>().ToValue(binder);
            binder.Bind<IInjector>().ToValue(binder.injector);
            binder.Bind<IActionRouter>().ToValue(Router);
            binder.Bind<IRoutineRunner>().ToValue(Runner);
            binder.Bind<GameObject>().ToValue(Runner.ContextView).ToName(ContextKeys.CONTEXT_VIEW);
            binder.Bind<ChannelLogger>().ToValue(new NullLogger());
            binder.Bind<WebRequestFactory>().ToSingleton();
            binder.Bind<DateTimeFactory>().To<SystemDateTimeFactory>().ToSingleton();
            binder.Bind<WebRequestProcessor>().To<JsonWebRequestProcessor>().ToSingleton();
            // Two processors share one type: the unnamed binding is the default JSON processor,
            // and the auth-checked one is reached only by its name.
            binder.Bind<WebRequestProcessor>().To<AuthCheckedWebRequestProcessor>().ToName(WebRequestProcessorNamedType.AuthChecked).ToSingleton();
            binder.Bind<HttpResponseSender>().To<ImmediateHttpResponseSender>().ToSingleton();
            binder.Bind<HttpFactory>().To<UnityHttpFactory>().ToSingleton();
            binder.Bind<PinnedSpkiVerifier>().ToSingleton();
            binder.Bind<SpkiHashCacheHolder>().ToSingleton();
            binder.Bind<HttpResponseDelegateFactory>().ToSingleton();
            binder.Bind<CancelableDelayHandler>().To<UnityCancelableDelayHandler>().ToSingleton();
            binder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
            var persona = new Persona(playerId);
            binder.Bind<AuthedIdentityProvider>().ToValue(persona);
            binder.Bind<AuthTokenProvider>().ToValue(persona);
            binder.Bind<ValidAuthTokenChecker>().To<AlwaysReadyChecker>();
            binder.Bind<PlatformProvider>().To<UnityRuntimePlatformProvider>();
            binder.Bind<BuildInfoProvider>().To<UnityBuildInfoProvider>();
            binder.Bind<AssetBundleInfoProvider>().To<UnityAssetBundleInfoProvider>();
            binder.Bind<ISerializationPlatform>().ToValue(new ModelSerializationPlatform(new global::BitSmasher()));
            binder.Bind<MultiplayerUrlFactory>().ToSingleton();
            binder.Bind<PvpModel>().ToSingleton();
            binder.Bind<JsonWrapper>().ToSingleton();
            binder.Bind<ISyncCoordinator>().ToValue(sync);
            // As PvpBinder binds the matchmaking client in the app's context.
            MatchmakingClientBinder.BindDependencies(binder.injector);
            PvpServerCommunicationBinder.BindDependencies(binder.injector);
            // The URL is set after the binders have run, so the factory they bound is the one
            // pointed at the test server.
            binder.GetInstance<MultiplayerUrlFactory>().SetUrl(Server.BaseUrl);
            return binder;
        }

        /// <summary>
        /// Checks the condition before every step, so an already true condition runs no frame;
        /// after 15 seconds it returns without throwing, leaving the caller's asserts to catch a
        /// timeout.
        /// </summary>
        public static void RunFramesUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(15))
            {
                EngineLoop.Step();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Walks up from the test binary's folder until a directory holds Assets/Resources, and
        /// returns that directory's Assets path.
        /// </summary>
        private static string DataPath()
        {
            string dir = System.AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "Assets", "Resources")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return Path.Combine(dir, "Assets");
        }
    }
}
