/*
 * Builds a bare context holding only the bindings the friends' rank service reaches. The reply
 * handler is called directly with a JSON string, and the test checks the completion signal and the
 * rank lookups. A second service instance, injected by hand, then shows that the saved map is read
 * back.
 */
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using BravoNor.Social;
using BravoNor.Tests.Quests;
using BravoNor.Utilities;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Social
{
    // Friends' ranks as the server answers them: the ranks returned are kept, a friend the server
    // left out gets the default rank, the map is saved, and a service made after a restart reads
    // it back from the cache file. The web pieces the rank request goes through are not reached
    // by the reply's handling and are left unset.
    [Collection("EngineLoop")]
    public class FriendsRankTests : IDisposable
    {
        /// <summary>
        /// Every binding is made in the callback passed to Start, before anything resolves
        /// IFriendsRankService.
        /// </summary>
        private readonly QuestsAreaContext Context = QuestsAreaContext.Start(c =>
        {
            // As ApplicationBinder binds them.
            c.injectionBinder.Bind<FilePaths>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<NativePlatformBridge>().To<StandalonePlatformBridge>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<LanguageSupporter>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<IAndroidApiLevelProvider>().To<NullAndroidApiLevelProvider>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<BravoNor.Game.BinaryLoader>().To<BravoNor.Game.ResourceBinaryLoader>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<ILanguageCodeCorrector>().To<LanguageCodeCorrector>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<LocaleProvider>().To<PlatformLocaleProvider>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<BravoNor.Common.Localization.ILanguageQuerier>().To<BravoNor.Common.Localization.SystemLanguageQuerier>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<BravoNor.Common.Localization.IDetectedLocaleSanitizer>().To<BravoNor.Common.Localization.DetectedLocaleSanitizer>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<NimbleNetwork>().To<NimbleNetworkWrapper>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<MultiplayerUrlFactory>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<PvpRankViewDataProvider>().ToValue(null).CrossContext();
            c.injectionBinder.Bind<WebRequestFactory>().ToValue(null).CrossContext();
            c.injectionBinder.Bind<WebRequestProcessor>().ToValue(null).CrossContext();
            // As SocialBinder binds them.
            c.injectionBinder.Bind<IFriendRankDataConverter>().To<FriendRankDataConverter>().CrossContext();
            c.injectionBinder.Bind<IFriendRankDataDtoConverter>().To<FriendRankDataDtoConverter>().CrossContext();
            c.injectionBinder.Bind<IFriendsRankService>().To<FriendsRankService>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<FriendRankJsonDataService>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<OnUpdateFriendsRankListCompleteSignal>().ToSingleton().CrossContext();
        });

        public void Dispose()
        {
            // Resets the shared engine loop so the next test in the "EngineLoop" collection starts
            // clean. xUnit runs a collection's tests one after another.
            EngineLoop.Reset();
        }

        [Fact]
        public void ServerRanksAreKeptMissingFriendsGetTheDefaultAndTheCacheOutlivesARestart()
        {
            // The cast gives the test the concrete class, on which HandleSuccess is called
            // directly.
            var service = (FriendsRankService)Context.Get<IFriendsRankService>();
            bool completed = false;
            Context.Get<OnUpdateFriendsRankListCompleteSignal>().AddListener(() => completed = true);

            service.HandleSuccess("[{\"Rank\":7,\"PersonaId\":\"alice\"},{\"rank\":3,\"personaId\":\"carol\"}]",
                new List<string> { "alice", "bob", "carol" });

            Assert.True(completed);
            Assert.Equal(7, service.GetRank("alice"));
            // Bob was asked about but has no entry in the reply, so he gets the default of 1.
            Assert.Equal(1, service.GetRank("bob"));
            Assert.Equal(3, service.GetRank("carol"));
            // Dave was never in the asked-about list, so the lookup gives -1 rather than the
            // default of 1.
            Assert.Equal(-1, service.GetRank("dave"));

            // This instance is created with new and only injected, so it is not the binder's
            // singleton and holds no map in memory. Its ranks, including bob's default of 1, can
            // only come from what the first service saved.
            var afterRestart = (FriendsRankService)Context.injectionBinder.injector.Inject(new FriendsRankService());
            Assert.Equal(7, afterRestart.GetRank("alice"));
            Assert.Equal(1, afterRestart.GetRank("bob"));
            Assert.Equal(3, afterRestart.GetRank("carol"));
        }
    }
}
