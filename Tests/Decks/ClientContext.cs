using System;
using System.IO;
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Decks;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Matchmaking;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Tests.Decks
{
    // A client context with the bindings AppContext and its binders make for the decks,
    // inventory and crafting jobs (CraftingBinder itself; the other binders' lines as they
    // stand, for those binders do not compile yet). The start signal loads the shipped card
    // list, as the boot sequence does; the player is signed in by the test's own call.
    internal class ClientContext : BaseContext
    {
        internal class StartSignal : Signal
        {
        }

        private class EnglishDevice : BravoNor.Common.Localization.ILanguageQuerier
        {
            public BravoNor.Common.Localization.DetectedLocale GetDetectedLocale() { return new BravoNor.Common.Localization.DetectedLocale("en", "us"); }
        }

        private class NoHeroes : HeroDataService
        {
            public HeroConfig GetHero(string heroId) { throw new System.Collections.Generic.KeyNotFoundException(heroId); }
            public System.Collections.Generic.List<string> GetAllHeroIds() { return new System.Collections.Generic.List<string>(); }
        }

        public ClientContext(MonoBehaviour view) : base(view, true)
        {
        }

        protected override Signal GetStartSignal()
        {
            return injectionBinder.GetInstance<StartSignal>();
        }

        protected override void mapBindings()
        {
            injectionBinder.Bind<ChannelLogger>().To<BravoNor.Common.ChannelLoggerServer>().ToSingleton().CrossContext();
            // As ApplicationBinder binds them.
            injectionBinder.Bind<ContextAddedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ContextRemovedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NativePlatformBridge>().To<EditorPlatformBridge>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.LanguageSupporter>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Utilities.LocalizedFontProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.IAndroidApiLevelProvider>().To<BravoNor.Common.NullAndroidApiLevelProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<DefineReader>().ToValue(DefineReader.GetInstance()).CrossContext();
            injectionBinder.Bind<FilePaths>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Utilities.FileSystem>().To<BravoNor.Utilities.FileSystemImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Utilities.ILanguageCodeCorrector>().To<BravoNor.Utilities.LanguageCodeCorrector>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.LocaleProvider>().To<BravoNor.Common.PlatformLocaleProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Game.StringLoader>().To<BravoNor.Game.ResourceStringLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Utilities.CsvUtilFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Core.Serialization.JsonWrapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Utilities.LocalizationMapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Utilities.LocalizedStringReader>().To<BravoNor.Utilities.AssetBundleLocalizedStringReader>().CrossContext();
            injectionBinder.Bind<BravoNor.Common.Localization.IDetectedLocaleSanitizer>().To<BravoNor.Common.Localization.DetectedLocaleSanitizer>().ToSingleton().CrossContext();
            // The device's language: English here.
            injectionBinder.Bind<BravoNor.Common.Localization.ILanguageQuerier>().To<EnglishDevice>().ToSingleton().CrossContext();
            // ContentDeliveryBinder's IdInterpreterLoader (asset bundles first) does not compile yet;
            // the shipped data is read through the plain resource loader it falls back on.
            injectionBinder.Bind<ResourceLoader>().To<BravoNor.UnityResourceLoader>().ToSingleton().CrossContext();
            // As CheatsBinder binds it.
            injectionBinder.Bind<BravoNor.Cheats.DebugConfig>().To<BravoNor.Cheats.CheatsConfig>().ToSingleton().CrossContext();
            // As AppContext binds them, the scheduler from the root view's component.
            injectionBinder.Bind<BravoNor.Common.AsyncScheduler>().ToValue(((GameObject)contextView).AddComponent<BravoNor.Common.AsyncSchedulerComponent>()).CrossContext();
            var cardDataMapper = new CardDataMapper();
            injectionBinder.Bind<CardDataProvider>().ToValue(cardDataMapper).CrossContext();
            injectionBinder.Bind<CardDataSetter>().ToValue(cardDataMapper).CrossContext();
            injectionBinder.Bind<CardDatabase>().ToValue(CardDatabase.GetInstance()).CrossContext();
            injectionBinder.Bind<CardDataLoaderAndMapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISerializationPlatform>().ToValue(new ModelSerializationPlatform(new global::BitSmasher())).CrossContext();
            // As IdentityBinder binds them.
            injectionBinder.Bind<IdentityProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerDataStoreLocator>().ToSingleton().CrossContext();
            // As DecksBinder and InventoryBinder bind them (neither binder compiles yet).
            injectionBinder.Bind<PlayerDeckProvider>().To<PlayerDeckProviderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerDeckCollectionPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerDeckCollectionDeltaPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<DecksHolder>().To<DecksHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<DecksDeltaHolder>().To<DecksDeltaHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerInventoryHolder>().To<PlayerInventoryHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerInventoryDeltaHolder>().To<PlayerInventoryDeltaHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalPlayerInventoryPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalPlayerInventoryDeltaPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerInventoryModifiedSignal>().ToSingleton().CrossContext();
            BravoNor.Crafting.CraftingBinder.GetInstance().Bind(this);
            // HeroBinder's JsonHeroDataService does not compile yet; the deck jobs here ask it nothing.
            injectionBinder.Bind<HeroDataService>().To<NoHeroes>().ToSingleton().CrossContext();

            injectionBinder.Bind<StartSignal>().ToSingleton();
            commandBinder.Bind<StartSignal>().To<LoadAllCardDataCommand>();
        }

        public static ClientContext Start(string persistentFolder)
        {
            EngineLoop.Reset();
            Context.firstContext = null;
            string dataPath = FindDataPath();
            EngineLoop.SetFolders(dataPath, persistentFolder + Path.DirectorySeparatorChar, persistentFolder);
            var root = new GameObject("app").AddComponent<ContextView>();
            var context = new ClientContext(root);
            root.context = context;
            context.Start();
            context.injectionBinder.GetInstance<IdentityProvider>().SetIdentity("player-1", "token");
            return context;
        }

        public T Get<T>()
        {
            return injectionBinder.GetInstance<T>();
        }

        private static string FindDataPath()
        {
            string dir = System.AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "001_BravoNor", "Resources")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return Path.Combine(dir, "001_BravoNor");
        }
    }
}
