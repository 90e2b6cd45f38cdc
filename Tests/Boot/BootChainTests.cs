using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravoNor.AgeGate;
using BravoNor.ContentDelivery;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using AppContext = BravoNor.Application.AppContext;
using BravoNor.Core.Utilities;
using BravoNor.Common;
using BravoNor.Social;
using BravoNor.Tests.Common;
using strange.extensions.context.impl;
using ShowScreenSignal = BravoNor.SettingsScreen.ShowScreenSignal;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Boot
{
    // The program's start: AppContext made and started on the root object as AppRoot does, with
    // the components the first scene holds there, run until the boot chain's last step.
    [Collection("EngineLoop")]
    public class BootChainTests : IDisposable
    {
        private global::GameServer.GameServer Server;
        private readonly System.Threading.SynchronizationContext MainThread, Runner;
        private bool LoginOffered;
        private readonly string Work = Path.Combine(Path.GetTempPath(), "BravoNorBoot" + Guid.NewGuid().ToString("N"));

        public BootChainTests()
        {
            EngineLoop.Reset();
            Runner = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            EngineLoop.SetFolders(Path.Combine(FindRepositoryRoot(), "Assets"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
            MainThread = System.Threading.SynchronizationContext.Current;
        }

        // The game's servers (content, player data) at a free port of this machine, which the
        // remote settings the device holds name.
        private readonly int Port = FreePort();

        private static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void StartServers()
        {
            Server = global::GameServer.GameServer.Start(null, Port);
        }

        public void Dispose()
        {
            // The boot's calls still out end (the servers gone) while this test's folders are set.
            Server?.Dispose();
            for (int frame = 0; frame < 30; frame++) EngineLoop.Step();
            EngineLoop.Paced = false;
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            Context.firstContext = null;
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
            System.Threading.SynchronizationContext.SetSynchronizationContext(Runner);
        }

        // AppContext started on the root object as AppRoot does, run at the engine's pace (the
        // servers answer over the network meanwhile) until HideInitScreenCommand; eachFrame runs
        // before every frame.
        private AppContext Boot(Action<AppContext> mapBindings = null, Action eachFrame = null)
        {
            // The engine's main thread runs what the game posts to it, not the test runner.
            System.Threading.SynchronizationContext.SetSynchronizationContext(MainThread);
            BravoNor.Launcher.Program.MakeMainCamera();
            var view = (ContextView)BravoNor.Launcher.Program.OpenFirstScene("AppRoot", typeof(ContextView), true);

            bool initScreenHidden = false;
            Context.firstContext = null;
            var context = new AppContext(view, true);
            context.OnMapBindings = c =>
            {
                string settings = File.ReadAllText(Path.Combine(UnityEngine.Application.dataPath, "Resources", "defaultAndroidGatsConfig.json"));
                string path = Get<BravoNor.Common.GatsClientInterface>(c).GetLocalFilePath();
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, System.Text.RegularExpressions.Regex.Replace(settings, "http://127\\.0\\.0\\.1:[0-9]+", "http://127.0.0.1:" + Port));
                Get<HideInitScreenSignal>(c).AddListener(() => initScreenHidden = true);
                mapBindings?.Invoke(c);
            };
            view.context = context;
            context.Start();

            EngineLoop.Paced = true;
            AgeGateScreenView ageGateUp = null;
            bool ageEntered = false;
            for (int frame = 0; frame < 900 && !initScreenHidden; frame++)
            {
                eachFrame?.Invoke();
                // The player enters an age on the age gate the boot shows a new player, once it has
                // been up a frame, and confirms.
                var ageGate = UnityEngine.Object.FindObjectOfType<AgeGateScreenView>();
                if (ageGate != null && ageGate == ageGateUp && !ageEntered)
                {
                    ageEntered = true;
                    ageGate.AgeInput.text = "30";
                    ageGate.HandleConfirmClicked();
                }
                ageGateUp = ageGate;
                // The player taps Play on the login offer the boot shows a player who has not seen it.
                var offer = ScreenOpened.View<InitialLoginPromptView>(Get<ScreenLoader>(context), Get<ScreenTransitionQueue>(context), "InitialLoginPrompt");
                if (offer != null)
                {
                    LoginOffered = true;
                    offer.DoPlay();
                }
                EngineLoop.Step();
            }
            Assert.True(initScreenHidden, "the boot chain did not reach HideInitScreenCommand");
            return context;
        }

        private static void SignIn(string personaId)
        {
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona { personaId = personaId, displayName = "Tester" }, "token-" + personaId);
        }

        private static T Get<T>(AppContext context)
        {
            return context.injectionBinder.GetInstance<T>();
        }

        private static void StepUntil(Func<bool> done)
        {
            for (int frame = 0; frame < 300 && !done(); frame++) EngineLoop.Step();
        }

        // The player's inventory synced with the game's server; its result once it has come.
        private static Func<bool?> SyncInventory(AppContext context)
        {
            bool? synced = null;
            Get<SyncPlayerInventorySignal>(context).Dispatch(new SyncRequest(ok => synced = ok) { LevelRequired = SyncLevelRequired.AlwaysTry });
            return () => synced;
        }

        // The screens the program asks for, noted.
        private static Action<AppContext> Noting(List<string> screens)
        {
            return c => Get<ShowScreenSignal>(c).AddListener(screens.Add);
        }

        [Fact]
        public void BootChainRunsToHideInitScreenWithTheCardsLoaded()
        {
            StartServers();
            // The platform's sign-in stand-in signs nobody in of its own accord: the test signs a
            // persona in, as a player would have.
            SignIn("1001");
            var exceptions = new LoggedExceptions();
            var context = Boot();
            exceptions.Dispose();

            // The new player was offered the login and played on; the offer is remembered.
            Assert.True(LoginOffered);
            Assert.Equal(1, PlayerPrefs.GetInt("SeenLoginPrompt"));
            Assert.Empty(exceptions.All);

            // Every card the shipped card list holds, by its id.
            var cards = new List<CardData>();
            Get<CardDataProvider>(context).GetAllCards(cards);
            string shipped = File.ReadAllText(Path.Combine(UnityEngine.Application.dataPath, "Resources", "DataAssets", "Cards", "cards.json"));
            var ids = System.Text.Json.JsonDocument.Parse(shipped).RootElement.EnumerateObject().Select(card => int.Parse(card.Name));
            Assert.Equal(ids.OrderBy(id => id), cards.Select(card => card.Id).OrderBy(id => id));
        }

        // The program ends (what it saves lands) and starts again, on the device whose files are in
        // the folder named, with the player signed in.
        private void Restart(string device)
        {
            for (int frame = 0; frame < 30; frame++) EngineLoop.Step();
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            EngineLoop.SetFolders(UnityEngine.Application.dataPath, Path.Combine(Work, device), Path.Combine(Work, device + "-cache"));
            SignIn("1001");
        }

        // The age the player entered on one device reaches the game's server with the
        // user's sync, and its next device takes it from there instead of asking.
        [Fact]
        public void AnAgeEnteredOnOneDeviceIsKnownOnTheNext()
        {
            StartServers();
            SignIn("1001");
            Boot();
            Restart("another-device");

            var screens = new List<string>();
            var next = Boot(Noting(screens));

            Assert.DoesNotContain("Prefabs/Startup/AgeGateScreen", screens);
            Assert.Equal(30, Get<AgeValidationService>(next).GetAge());
        }

        // The next start on the same device: the player is not asked for an age
        // again nor set up as a new player once more; it has the cards it had.
        [Fact]
        public void AReturningPlayerIsNotAskedForAnAgeAgainAndKeepsItsCards()
        {
            StartServers();
            SignIn("1001");
            var owned = new Dictionary<int, int>(Get<PlayerInventoryHolder>(Boot()).GetLocalPlayerInventory().Cards);
            Restart("persistent");

            var screens = new List<string>();
            var next = Boot(Noting(screens));

            Assert.DoesNotContain("Prefabs/Startup/AgeGateScreen", screens);
            Assert.NotEmpty(owned);
            Assert.Equal(owned.OrderBy(card => card.Key), Get<PlayerInventoryHolder>(next).GetLocalPlayerInventory().Cards.OrderBy(card => card.Key));
        }

        // Nobody is signed in when the boot asks the platform; a player signs in while the
        // boot waits. The boot takes that identity and sets the new player up.
        [Fact]
        public void APlayerSigningInDuringTheBootBecomesItsIdentityAndANewUser()
        {
            StartServers();
            bool nobodySignedIn = false;
            var context = Boot(c => Get<NimbleNexusStatusUpdatedSignal>(c).AddListener(
                status => nobodySignedIn |= status.status == NimbleBridge_NexusService.StatusInfo.Status.OFFLINE),
                () => { if (nobodySignedIn && NimbleBridge_NexusService.GetComponent().GetPersona().personaId == null) SignIn("2002"); });

            Assert.Equal("2002", Get<IdentityProvider>(context).GetIdentity());
            var inventory = Get<PlayerInventoryHolder>(context).GetLocalPlayerInventory();
            Assert.Equal(new[] { "CptBrainz", "Penelopea" }, inventory.Heroes.Keys.OrderBy(h => h));
            Assert.NotEmpty(inventory.Cards);
            // The shipped remote settings name no starting PvE rating: the code's own one.
            Assert.Equal(1600, Get<UserService>(context).GetTagValue(BravoNor.Engine.Data.UserTag.PveElo));
        }

        // An account conflict: the personas the platform names as conflicting are looked up
        // on the game's server, each with the cards its player owns, for the player to choose from.
        [Fact]
        public void ConflictingPersonasAreLookedUpWithTheCardsTheirPlayersOwn()
        {
            StartServers();
            SignIn("1001");
            var context = Boot();
            // The new player's starting cards reach the server.
            var synced = SyncInventory(context);
            StepUntil(() => synced() != null);
            IdentityDataSet found = null;
            Get<OnLookUpDataForIdentityReconciliationCompletedSignal>(context).AddListener(set => found = set);

            // Where the social layer's reconciliation flow hands the conflicting personas to the game.
            Get<BravoNor.Social.SocialService>(context).Cheat_StartFetchDataForIdentityReconciliationSignal(new List<string> { "1001", "4004" });
            StepUntil(() => found != null);

            var persona = Assert.Single(found.DataSet);
            Assert.Equal("1001", persona.PersonaID);
            int owned = Get<PlayerInventoryHolder>(context).GetLocalPlayerInventory().Cards.Values.Sum();
            Assert.True(owned > 0);
            Assert.Equal(owned.ToString(), persona.CardsCollected);
        }

        // A call to the game's server made while the platform has nobody
        // signed in goes out once the player is signed in again.
        [Fact]
        public void AServerCallWaitsWhileNobodyIsSignedInAndGoesOutOnceSignedInAgain()
        {
            StartServers();
            SignIn("1001");
            var context = Boot();
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona(), null);
            var synced = SyncInventory(context);
            for (int frame = 0; frame < 30; frame++) EngineLoop.Step();
            Assert.Null(synced());

            SignIn("1001");
            StepUntil(() => synced() != null);
            Assert.True(synced());
        }

        // The content server is out when the boot downloads content; the download
        // progress screen's retry, once it is back, gets its manifest.
        [Fact]
        public void TheContentDownloadRetriedAfterAnErrorGetsTheServersManifest()
        {
            SignIn("1001");
            bool downloadFailed = false;
            AppContext booting = null;
            var context = Boot(c =>
            {
                booting = c;
                Get<ManifestDownloadErrorSignal>(c).AddListener(_ => downloadFailed = true);
            }, () =>
            {
                if (!downloadFailed || Server != null) return;
                StartServers();
                Get<RetryManifestDownloadSignal>(booting).Dispatch();
            });

            Assert.True(downloadFailed);
            string served = Path.Combine(FindRepositoryRoot(), "stubs", "GameServer", "GameServerContent", "bundles", "android", "1.0.0");
            int version = int.Parse(File.ReadAllText(Path.Combine(served, "manifest_version")).Trim());
            Assert.Equal(version, Get<ManifestVersion>(context).Read());
            string cached = Get<BravoNor.Application.FilePaths>(context).GetAssetBundlePathsManifestLocalCachePath(version);
            Assert.Equal(File.ReadAllText(Path.Combine(served, "AssetPathsManifest")), File.ReadAllText(cached));
        }

        // The player's files are kept in a folder of the player's own inside the device's
        // persistent data folder.
        [Fact]
        public void ThePlayersFilesAreKeptInTheDevicesDataFolder()
        {
            StartServers();
            SignIn("1001");
            Boot();

            Assert.True(File.Exists(Path.Combine(UnityEngine.Application.persistentDataPath, "Players", "1001", "User")));
        }

        private static string FindRepositoryRoot()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "BravoNor.csproj"))) return dir.FullName;
            throw new DirectoryNotFoundException("BravoNor.csproj");
        }
    }
}
