using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Serialization;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Purchasing;
using BravoNor.Quests;
using BravoNor.Utilities;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.GameServer
{
    // A quest turned in at the game's server (the stand-in on loopback) through the client's own
    // quest redeemer.
    [Collection("EngineLoop")]
    public class ServerJobsTests : IDisposable
    {
        private readonly StandIn StandIn = new StandIn();

        public void Dispose()
        {
            StandIn.Dispose();
        }

        private class RecordingSync : ISyncCoordinator
        {
            public readonly List<SyncDataType> Requested = new List<SyncDataType>();
            public SyncDataType[] AllSyncDataTypes { get { return new SyncDataType[0]; } }
            public void RequestSyncLevel(SyncDataType dataType, SyncLevelRequired syncLevel, Action<ServerSyncResults> syncCompletionCallback = null) { Requested.Add(dataType); }
            public void SyncData() { }
            public void AddSyncCompleteAction(Action<ServerSyncResults> callback) { }
            public void RemoveSyncCompleteAction(Action<ServerSyncResults> callback) { }
        }

        private class EnglishDevice : BravoNor.Common.Localization.ILanguageQuerier
        {
            public BravoNor.Common.Localization.DetectedLocale GetDetectedLocale() { return new BravoNor.Common.Localization.DetectedLocale("en", "us"); }
        }

        private IInjectionBinder Player(string playerId)
        {
            IInjectionBinder binder = StandIn.CreateClient(playerId, new RecordingSync());
            binder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
            binder.Bind<IdentityProvider>().ToValue(new IdentityProvider());
            binder.GetInstance<IdentityProvider>().SetIdentity(playerId, "token-" + playerId);
            binder.Bind<ILanguageCodeCorrector>().To<LanguageCodeCorrector>().ToSingleton();
            binder.Bind<LocaleProvider>().To<PlatformLocaleProvider>().ToSingleton();
            binder.Bind<BravoNor.Common.Localization.ILanguageQuerier>().To<EnglishDevice>().ToSingleton();
            binder.Bind<BravoNor.Common.Localization.IDetectedLocaleSanitizer>().To<BravoNor.Common.Localization.DetectedLocaleSanitizer>().ToSingleton();
            binder.Bind<LanguageSupporter>().ToSingleton();
            binder.Bind<NativePlatformBridge>().To<EditorPlatformBridge>().ToSingleton();
            binder.Bind<FilePaths>().ToSingleton();
            binder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
            binder.Bind<PlayerDataStoreLocator>().ToSingleton();
            binder.Bind<LocalPlayerInventorySyncPersister>().ToSingleton();
            binder.Bind<LocalPlayerInventoryPersister>().ToSingleton();
            binder.Bind<LocalPlayerInventoryDeltaPersister>().ToSingleton();
            binder.Bind<PlayerInventoryHolder>().To<PlayerInventoryHolderImpl>().ToSingleton();
            binder.Bind<PlayerInventoryDeltaHolder>().To<PlayerInventoryDeltaHolderImpl>().ToSingleton();
            binder.Bind<PlayerInventoryDtoTranslator>().ToSingleton();
            binder.Bind<PlayerInventoryModifiedSignal>().ToSingleton();
            binder.Bind<NimbleNetwork>().To<NimbleNetworkWrapper>().ToSingleton();
            binder.Bind<GuidGenerator>().ToSingleton();
            binder.Bind<BravoNor.Game.PlayerPrefsInterface>().To<BravoNor.Game.UnityPlayerPrefs>().ToSingleton();
            binder.Bind<DefineReader>().ToValue(DefineReader.GetInstance());
            binder.Bind<GatsClientInterface>().ToValue(new QuestsAt(StandIn.Server.BaseUrl + "/quests/"));
            binder.Bind<ServerEnvironment>().ToSingleton();
            binder.Bind<PurchaseHistoryResultsReceivedSignal>().ToSingleton();
            binder.Bind<ServerPurchaseFulfillmentService>().ToSingleton();
            binder.Bind<QuestRedemptionCompletedSignal>().ToSingleton();
            binder.Bind<QuestWebRedeemer>().ToSingleton();
            // As IdentityBinder binds the inventory sync.
            binder.Bind<SyncPlayerInventorySignal>().ToSingleton();
            binder.GetInstance<ICommandBinder>().Bind<SyncPlayerInventorySignal>().To<SyncPlayerInventoryCommand>();
            // A new player's inventory and the changes not yet synced, as the boot sets them up.
            binder.GetInstance<PlayerInventoryHolder>().SetLocalPlayerInventory(new PlayerInventory());
            binder.GetInstance<PlayerInventoryDeltaHolder>().SetLocalPlayerInventory(new PlayerInventory());
            // The launcher points the client at the server through this setting.
            binder.GetInstance<BravoNor.Game.PlayerPrefsInterface>().SetString("pvpUrlKey", StandIn.Server.BaseUrl);
            return binder;
        }

        [Fact]
        public void AQuestHandedOutIsTurnedInOnceAndThenTheWalletIsSynced()
        {
            IInjectionBinder alice = Player("alice");
            var redeemer = alice.GetInstance<QuestWebRedeemer>();
            AwardedQuests awarded = null;
            redeemer.GetActiveQuests(new GetActiveQuestsData { maxQuests = 3, gameState = new Dictionary<string, string>() },
                quests => awarded = quests, error => { });
            StandIn.RunFramesUntil(() => awarded != null);
            Assert.Contains(awarded.Quests, quest => quest.Id == "Quest_WinTwoGames");

            var turnedIn = new List<string>();
            var failed = new List<ServerErrorResponseDto>();
            redeemer.RedeemQuest("Quest_WinTwoGames", turnedIn.Add, failed.Add);
            StandIn.RunFramesUntil(() => turnedIn.Count == 1);
            redeemer.RedeemQuest("Quest_WinTwoGames", turnedIn.Add, failed.Add);
            StandIn.RunFramesUntil(() => failed.Count == 1);

            Assert.Equal(new[] { "Quest_WinTwoGames" }, turnedIn);
            Assert.Equal(ServerErrorResponseDto.ErrorCodes.INVALID_PARAMETER, failed[0].ErrorCode);
            Assert.Contains(SyncDataType.PlayerInventory, ((RecordingSync)alice.GetInstance<ISyncCoordinator>()).Requested);
            awarded = null;
            redeemer.GetActiveQuests(new GetActiveQuestsData { maxQuests = 3, gameState = new Dictionary<string, string>() },
                quests => awarded = quests, error => { });
            StandIn.RunFramesUntil(() => awarded != null);
            Assert.DoesNotContain(awarded.Quests, quest => quest.Id == "Quest_WinTwoGames");
        }

        private class QuestsAt : GatsClientInterface
        {
            private readonly string Url;
            public QuestsAt(string url) { Url = url; }
            public string GetEnvironmentStringProperty(string key, string defautValue) { return key == "QuestsBaseUrl" ? Url : defautValue; }
            public strange.extensions.signal.impl.Signal RefreshSignal { get { return null; } }
            public void Initialize(BravoNor.Game.GatsKeyProvider keyProvider) { }
            public bool IsInitialized() { return true; }
            public void Update() { }
            public LanroNix.Utilities.GATSClient GetGats() { return null; }
            public double GetSamplingValueFor(string key) { return 0; }
            public float GetFloatProperty(string key, float defaultValue) { return defaultValue; }
            public int GetIntegerProperty(string key, int defaultValue) { return defaultValue; }
            public bool GetBooleanProperty(string key, bool defaultValue) { return defaultValue; }
            public string GetStringProperty(string key, string defaultValue) { return defaultValue; }
            public int GetEnvironmentIntegerProperty(string key, int defautValue) { return defautValue; }
            public bool GetEnvironmentBooleanProperty(string key, bool defautValue) { return defautValue; }
            public string GetLocalFilePath() { return null; }
        }
    }
}
