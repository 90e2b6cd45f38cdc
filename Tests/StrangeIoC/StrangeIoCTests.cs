using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Common.Localization;
using BravoNor.DeckEditor.Selector;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Inbox;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Config;
using BravoNor.NetworkRequest;
using BravoNor.Quests;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.StrangeIoC
{
    // The game's contexts, binders, signals, commands and mediators running on the StrangeIoC stand-in.
    // The game's BaseContext does not compile yet, so ClientContext does what it does in
    // addCoreComponents (the signal command binder in place of the default) and lets a test map the
    // game's own binders, as AppContext.mapBindings does.
    [Collection("Engine")]
    public class StrangeIoCTests : IDisposable
    {
        public StrangeIoCTests()
        {
            EngineLoop.Reset();
            Context.firstContext = null;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Context.firstContext = null;
        }

        private class ClientContext : MVCSContext
        {
            private readonly Action<ClientContext> Map;

            public ClientContext(MonoBehaviour view, Action<ClientContext> map) : base(view, true)
            {
                Map = map;
            }

            protected override void addCoreComponents()
            {
                base.addCoreComponents();
                injectionBinder.Unbind<ICommandBinder>();
                injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
            }

            protected override void mapBindings()
            {
                Map(this);
            }
        }

        private static ClientContext StartContext(string name, Action<ClientContext> map)
        {
            var root = new GameObject(name).AddComponent<ContextView>();
            var context = new ClientContext(root, map);
            root.context = context;
            context.Start();
            return context;
        }

        private class MemoryLocalDataProvider : LocalDataProvider
        {
            private readonly LocalData Data = new LocalData();
            public LocalData GetLocalData() { return Data; }
            public void PersistLocalData() { }
            public void ResetAndPersistLocalData() { }
        }

        [Fact]
        public void DispatchRunsTheBoundClientCommandWithTheSignalArgumentInjected()
        {
            var localData = new MemoryLocalDataProvider();
            ClientContext context = StartContext("app", c =>
            {
                LogBinder.GetInstance().Bind(c);
                DecksBinder.GetInstance().Bind(c);
                c.injectionBinder.Bind<LocalDataProvider>().ToValue(localData).CrossContext();
            });

            context.injectionBinder.GetInstance<MarkedUnlockedHeroesSeenSignal>().Dispatch(new List<string> { "hero-a", "hero-b" });

            Assert.Equal(new[] { "hero-a", "hero-b" }, localData.GetLocalData().SeenHeroes);
            // The argument was bound for the command only.
            Assert.Throws<InjectionException>(() => context.injectionBinder.GetInstance<IList<string>>());
        }

        // Holds its sequence, as commands that wait on a callback do, until the test ends it.
        public class HeldCommand : HeroesCommand
        {
            public static HeldCommand Last;

            public override void Execute()
            {
                Retain();
                Last = this;
            }
        }

        [Fact]
        public void SequenceWaitsForARetainedCommandAndStopsWhenItFails()
        {
            ClientContext context = StartContext("app", c =>
            {
                LogBinder.GetInstance().Bind(c);
                c.commandBinder.Bind<ShowQuestPopupsFromQueueSignal>()
                    .To<HeldCommand>().To<FireActionFromSignalCommand>().InSequence();
            });
            var signal = context.injectionBinder.GetInstance<ShowQuestPopupsFromQueueSignal>();
            int fired = 0;

            signal.Dispatch(() => fired++);
            Assert.Equal(0, fired);
            HeldCommand.Last.Release();
            Assert.Equal(1, fired);

            signal.Dispatch(() => fired++);
            HeldCommand.Last.Fail();
            Assert.Equal(1, fired);
        }

        [Fact]
        public void ViewUnderTheContextGetsItsMediatorUntilDestroyed()
        {
            ClientContext context = StartContext("app", c =>
            {
                c.injectionBinder.Bind<ShowForegroundNetworkRequestSpinnerSignal>().ToSingleton();
                c.injectionBinder.Bind<HideForegroundNetworkRequestSpinnerSignal>().ToSingleton();
                c.mediationBinder.Bind<NetworkRequestSpinnerView>().To<NetworkRequestSpinnerMediator>();
                c.commandBinder.Bind<ShowScreenBlockingNetworkRequestSpinnerSignal>().To<ShowNetworkRequestSpinnerCommand>();
            });
            var spinner = new GameObject("spinner");
            spinner.SetActive(false);
            var viewObject = new GameObject("spinnerView");
            viewObject.transform.SetParent(((GameObject)context.contextView).transform);
            var view = viewObject.AddComponent<NetworkRequestSpinnerView>();
            view.ForegroundDownloaderRootView = spinner;

            context.injectionBinder.GetInstance<ShowScreenBlockingNetworkRequestSpinnerSignal>().Dispatch();
            Assert.True(spinner.activeSelf);
            Assert.NotNull(viewObject.GetComponent<NetworkRequestSpinnerMediator>());

            UnityEngine.Object.Destroy(viewObject);
            EngineLoop.Step();
            spinner.SetActive(false);
            context.injectionBinder.GetInstance<ShowForegroundNetworkRequestSpinnerSignal>().Dispatch();
            Assert.False(spinner.activeSelf);
        }

        [Fact]
        public void ChildContextSharesOnlyTheCrossContextBindings()
        {
            ClientContext app = StartContext("app", c =>
            {
                InboxBinder.GetInstance().Bind(c);
                DecksBinder.GetInstance().Bind(c);
            });
            ClientContext child = StartContext("game", c => { });

            Assert.Same(app.injectionBinder.GetInstance<InboxState>(), child.injectionBinder.GetInstance<InboxState>());
            Assert.NotNull(app.injectionBinder.GetInstance<DeckSelectedSignal>());
            Assert.Throws<InjectionException>(() => child.injectionBinder.GetInstance<DeckSelectedSignal>());
            // DeckProcessorDecider is bound without ToSingleton: a new one each time.
            Assert.NotSame(app.injectionBinder.GetInstance<DeckProcessorDecider>(), app.injectionBinder.GetInstance<DeckProcessorDecider>());
        }

        private class FixedLanguageQuerier : ILanguageQuerier
        {
            public DetectedLocale GetDetectedLocale() { return new DetectedLocale("de", "at"); }
        }

        private class MemoryPlayerPrefs : PlayerPrefsInterface
        {
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
            public void SetString(string key, string value) { Values[key] = value; }
            public string GetString(string key) { return Values[key]; }
            public string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
            public void Save() { }
        }

        private class FixedBuildInfo : BuildInfoProvider
        {
            public string GetBuildVersion() { return "1.2.3"; }
            public bool IsLiveEnvironment() { return false; }
            public BuildEnvironment GetBuildEnvironment() { return default(BuildEnvironment); }
        }

        [Fact]
        public void InjectorFillsPropertiesAndConstructorsBeforePostConstruct()
        {
            IInjector injector = InjectorUtil.CreateInjector();
            IInjectionBinder binder = injector.binder;
            binder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
            binder.Bind<ILanguageQuerier>().To<FixedLanguageQuerier>();
            binder.Bind<IDetectedLocaleSanitizer>().To<DetectedLocaleSanitizer>();
            binder.Bind<LanguageSupporter>().ToSingleton();
            binder.Bind<NativePlatformBridge>().To<EditorPlatformBridge>().ToSingleton();
            binder.Bind<LocaleProvider>().To<PlatformLocaleProvider>().ToSingleton();
            var prefs = new MemoryPlayerPrefs();
            binder.Bind<PlayerPrefsInterface>().ToValue(prefs);
            binder.Bind<BuildInfoProvider>().To<FixedBuildInfo>();
            binder.Bind<AppVersionTracker>().ToSingleton();

            // PlatformLocaleProvider's [PostConstruct] Init sanitizes the querier's locale through
            // the injected sanitizer, whose LanguageSupporter was filled by its own PostConstruct.
            var locale = (PlatformLocaleProvider)binder.GetInstance<LocaleProvider>();
            Assert.Equal(DetectedLocale.GermanGermanyLocale.Locale, locale.GetLocaleCode());
            Assert.Same(locale, binder.GetInstance<LocaleProvider>());

            // AppVersionTracker is made through its [Construct] constructor.
            binder.GetInstance<AppVersionTracker>().UpdateLastUsedAppVersion();
            Assert.Equal("1.2.3", prefs.Values[AppVersionTracker.APP_VERSION_KEY]);
        }
    }
}
