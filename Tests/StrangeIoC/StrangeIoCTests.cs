/*
 * Tests of the game's StrangeIoC setup: signal-to-command bindings, command sequences,
 * cross-context bindings, mediation, and the order in which the injector fills objects. Each test
 * starts its contexts through StartContext. ClientContext.mapBindings gives that context's binders
 * to the static BinderHelper setters before the test's map callback runs, so helper calls made
 * inside the callback bind on the context being mapped. The constructor and Dispose both reset the
 * frame loop and clear Context.firstContext, so the first context a test starts is the one that
 * binds the cross-context signals.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Common.Localization;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Multiplayer.Config;
using BravoNor.NetworkRequest;
using BravoNor.Origin;
using IxlaRia;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.StrangeIoC
{
    // The game's BaseContext, signals, commands, mediators and binder helper on the StrangeIoC
    // stand-in. AppContext does not compile yet (its sub-binders do not), so ClientContext maps a
    // few of the game's own bindings, handing its binders to the game's BinderHelper as
    // IxlaRiaContext.mapBindings does.
    [Collection("EngineLoop")]
    public class StrangeIoCTests : IDisposable
    {
        public StrangeIoCTests()
        {
            EngineLoop.Reset();
            // Context.firstContext is static. Clearing it makes this test's first StartContext
            // count as the first context, which is what the check in ClientContext.mapBindings
            // looks for.
            Context.firstContext = null;
        }

        public void Dispose()
        {
            // Runs after every test, so contexts and GameObjects left by this test don't stay as
            // firstContext or in the frame loop for the next test in the collection.
            EngineLoop.Reset();
            Context.firstContext = null;
        }

        /// <summary>
        /// A context whose bindings are the shared ones below plus whatever the map callback adds.
        /// The callback gets this context, so it can bind on injectionBinder, commandBinder or
        /// mediationBinder directly.
        /// </summary>
        private class ClientContext : BaseContext
        {
            private readonly Action<ClientContext> Map;

            public ClientContext(MonoBehaviour view, Action<ClientContext> map) : base(view, true)
            {
                Map = map;
            }

            protected override Signal GetStartSignal()
            {
                // ClientStartSignal is bound in mapBindings, so it can be resolved here. No test
                // adds a listener to it, so starting a context only maps its bindings.
                return injectionBinder.GetInstance<ClientStartSignal>();
            }

            protected override void mapBindings()
            {
                // These setters are static, so each new context replaces the binders BinderHelper
                // uses. A helper therefore binds on the newest context, which is why helpers are
                // only called from inside a map callback.
                BinderHelper.SetInjectionBinder(injectionBinder);
                BinderHelper.SetMediationBinder(mediationBinder);
                BinderHelper.SetCommandBinder(commandBinder);
                // Only the first context binds these cross-context singletons. Contexts started
                // later resolve the first context's instances, which is how the mediation test can
                // count a child context through listeners on the app.
                if (firstContext == this)
                {
                    // As ApplicationBinder binds them, for every context.
                    injectionBinder.Bind<ContextAddedSignal>().ToSingleton().CrossContext();
                    injectionBinder.Bind<ContextRemovedSignal>().ToSingleton().CrossContext();
                    injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton().CrossContext();
                }
                injectionBinder.Bind<ClientStartSignal>().ToSingleton();
                // Runs last, so the test's bindings can rely on the helper binders and the signals
                // bound above.
                Map(this);
            }
        }

        private class ClientStartSignal : Signal
        {
        }

        private static ClientContext StartContext(string name, Action<ClientContext> map)
        {
            var root = new GameObject(name).AddComponent<ContextView>();
            var context = new ClientContext(root, map);
            // The view is given its context before Start maps the bindings. The returned context
            // is what tests use to reach their binders.
            root.context = context;
            context.Start();
            return context;
        }

        // Binds as BootstrapBinder does: the game's BinderHelper puts its log command in sequence
        // before the command asked for.
        private class OriginErrorBinder : BinderHelper
        {
            public override void BindCommands()
            {
                // Goes through the helper's sequence path, so the game's log command runs before
                // ShowOriginErrorCommand.
                BindSignalToCommand<OriginErrorSignal, ShowOriginErrorCommand>();
            }
        }

        // Holds its sequence, as a command waiting on a callback does, until the test ends it.
        public class HeldCommand : Command
        {
            /// <summary>
            /// Static and overwritten on every Execute, so a test must read it right after the
            /// dispatch that ran the command.
            /// </summary>
            public static HeldCommand Last;

            public override void Execute()
            {
                // Retain keeps the sequence on this command until Release lets it continue or Fail
                // stops it.
                Retain();
                Last = this;
            }
        }

        private class HeldOriginErrorBinder : BinderHelper
        {
            public override void BindCommands()
            {
                // HeldCommand runs first, so ShowOriginErrorCommand waits for the test to end it.
                BindSignalToCommands<OriginErrorSignal, HeldCommand, ShowOriginErrorCommand>();
            }
        }

        private static GenericErrorMessageBoxParameters[] ListenForErrorBox(ClientContext context)
        {
            // A one-slot array that the listener overwrites, so after each dispatch the test sees
            // the latest box parameters. The slot stays null while no box has been shown.
            var shown = new GenericErrorMessageBoxParameters[1];
            // A singleton binding means the command resolves the same signal instance that has the
            // listener on it.
            context.injectionBinder.Bind<ShowGenericErrorMessageBoxSignal>().ToSingleton();
            context.injectionBinder.GetInstance<ShowGenericErrorMessageBoxSignal>().AddListener(p => shown[0] = p);
            return shown;
        }

        [Fact]
        public void DispatchRunsTheBoundCommandWithTheSignalArgumentsInjectedByType()
        {
            ClientContext context = StartContext("app", c => new OriginErrorBinder().BindCommands());
            GenericErrorMessageBoxParameters[] shown = ListenForErrorBox(context);
            int retries = 0;
            Action retry = () => retries++;

            // The string and the Action are injected into the command by type. The box therefore
            // gets this exact text and the same retry delegate.
            context.injectionBinder.GetInstance<OriginErrorSignal>().Dispatch("No connection", retry);

            Assert.Equal("No connection", shown[0].MessageText);
            Assert.Same(retry, shown[0].OnDialogDismissed);
            // The arguments were bound for the command only.
            Assert.Throws<InjectionException>(() => context.injectionBinder.GetInstance<string>());

            // A second dispatch makes a new command: a null retry becomes the command's no-op.
            context.injectionBinder.GetInstance<OriginErrorSignal>().Dispatch("Try later", null);
            // Replaced by the second command's box. The null retry still comes out as a non-null
            // OnDialogDismissed.
            Assert.Equal("Try later", shown[0].MessageText);
            Assert.NotNull(shown[0].OnDialogDismissed);
        }

        [Fact]
        public void SequenceWaitsForARetainedCommandAndStopsWhenItFails()
        {
            ClientContext context = StartContext("app", c => new HeldOriginErrorBinder().BindCommands());
            GenericErrorMessageBoxParameters[] shown = ListenForErrorBox(context);
            var signal = context.injectionBinder.GetInstance<OriginErrorSignal>();

            signal.Dispatch("first", null);
            // HeldCommand retained, so ShowOriginErrorCommand has not run and no box has been
            // shown yet.
            Assert.Null(shown[0]);
            HeldCommand.Last.Release();
            Assert.Equal("first", shown[0].MessageText);

            signal.Dispatch("second", null);
            // Fail ends the sequence before ShowOriginErrorCommand, so the slot still holds the
            // first box.
            HeldCommand.Last.Fail();
            Assert.Equal("first", shown[0].MessageText);
        }

        [Fact]
        public void ViewInAChildContextIsMediatedWithTheFirstContextsCrossContextSignal()
        {
            // As AppContext binds them: the spinner signals for every context, the rest for its own.
            ClientContext app = StartContext("app", c =>
            {
                c.injectionBinder.Bind<ShowForegroundNetworkRequestSpinnerSignal>().ToSingleton().CrossContext();
                c.injectionBinder.Bind<HideForegroundNetworkRequestSpinnerSignal>().ToSingleton().CrossContext();
                c.injectionBinder.Bind<LanguageSupporter>().ToSingleton();
                c.commandBinder.Bind<ShowScreenBlockingNetworkRequestSpinnerSignal>().To<ShowNetworkRequestSpinnerCommand>();
            });
            // The listeners go on the app's cross-context signals after the app itself has
            // started, so only contexts started later are counted.
            int added = 0, removed = 0;
            app.injectionBinder.GetInstance<ContextAddedSignal>().AddListener(() => added++);
            app.injectionBinder.GetInstance<ContextRemovedSignal>().AddListener(() => removed++);
            ClientContext game = StartContext("game", c =>
                c.mediationBinder.Bind<NetworkRequestSpinnerView>().To<NetworkRequestSpinnerMediator>());
            // The game context was counted. The app's own start was not, because the listener was
            // added after it.
            Assert.Equal(1, added);

            // CrossContext bindings from the first context give the child the same instance.
            Assert.Same(app.injectionBinder.GetInstance<ShowForegroundNetworkRequestSpinnerSignal>(),
                game.injectionBinder.GetInstance<ShowForegroundNetworkRequestSpinnerSignal>());
            // LanguageSupporter has no CrossContext in the app, so the child can't resolve it.
            Assert.Throws<InjectionException>(() => game.injectionBinder.GetInstance<LanguageSupporter>());

            var spinner = new GameObject("spinner");
            // The spinner starts inactive, so its active state shows only the mediator's effect.
            spinner.SetActive(false);
            var viewObject = new GameObject("spinnerView");
            // Placed under the game's root, so the game context's mediationBinder handles it and
            // creates the mediator when the component is added.
            viewObject.transform.SetParent(((GameObject)game.contextView).transform);
            viewObject.AddComponent<NetworkRequestSpinnerView>().ForegroundDownloaderRootView = spinner;
            Assert.NotNull(viewObject.GetComponent<NetworkRequestSpinnerMediator>());

            // A command bound only in the app turns on a spinner whose view was mediated in the
            // game context.
            app.injectionBinder.GetInstance<ShowScreenBlockingNetworkRequestSpinnerSignal>().Dispatch();
            Assert.True(spinner.activeSelf);
            game.injectionBinder.GetInstance<HideForegroundNetworkRequestSpinnerSignal>().Dispatch();
            Assert.False(spinner.activeSelf);

            // Destroying the view removes its mediator, which stops listening.
            UnityEngine.Object.Destroy(viewObject);
            // Destroy takes effect on the next frame, so the loop must step before the dispatch is
            // checked.
            EngineLoop.Step();
            app.injectionBinder.GetInstance<ShowScreenBlockingNetworkRequestSpinnerSignal>().Dispatch();
            Assert.False(spinner.activeSelf);

            // Destroying the child's root takes its context away.
            UnityEngine.Object.Destroy((GameObject)game.contextView);
            EngineLoop.Step();
            Assert.Equal(1, removed);
        }

        private class FixedLanguageQuerier : ILanguageQuerier
        {
            /// <summary>
            /// Always reports "de-at", which the sanitizer below rejects.
            /// </summary>
            public DetectedLocale GetDetectedLocale() { return new DetectedLocale("de", "at"); }
        }

        private class SupportedOrEnglishSanitizer : IDetectedLocaleSanitizer
        {
            [Inject]
            public LanguageSupporter LanguageSupporter { private get; set; }

            public DetectedLocale GetSanitizedLocale(DetectedLocale sourceLocale)
            {
                // Keeps the detected locale only if LanguageSupporter supports its culture code,
                // and otherwise returns the English (United States) locale.
                return LanguageSupporter.IsLanguageSupported(sourceLocale.GetCultureCode()) ? sourceLocale : DetectedLocale.EnglishUnitedStatesLocale;
            }
        }

        private class MemoryPlayerPrefs : PlayerPrefsInterface
        {
            public readonly System.Collections.Generic.Dictionary<string, string> Values = new System.Collections.Generic.Dictionary<string, string>();
            public void SetString(string key, string value) { Values[key] = value; }
            /// <summary>
            /// Throws KeyNotFoundException for an unknown key. The two-argument overload returns
            /// the default value instead.
            /// </summary>
            public string GetString(string key) { return Values[key]; }
            public string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
            public void Save() { }
        }

        private class FixedBuildInfo : BuildInfoProvider
        {
            /// <summary>
            /// The version AppVersionTracker stores, checked at the end of the injector test.
            /// </summary>
            public string GetBuildVersion() { return "1.2.3"; }
            public bool IsLiveEnvironment() { return false; }
            public BuildEnvironment GetBuildEnvironment() { return default(BuildEnvironment); }
        }

        [Fact]
        public void InjectorFillsPropertiesAndConstructorsBeforePostConstruct()
        {
            // A bare injector with no context, so every dependency must be bound here by hand.
            IInjector injector = InjectorUtil.CreateInjector();
            IInjectionBinder binder = injector.binder;
            binder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
            binder.Bind<ILanguageQuerier>().To<FixedLanguageQuerier>();
            binder.Bind<IDetectedLocaleSanitizer>().To<SupportedOrEnglishSanitizer>();
            binder.Bind<LanguageSupporter>().ToSingleton();
            binder.Bind<LocaleProvider>().To<PlatformLocaleProvider>().ToSingleton();
            var prefs = new MemoryPlayerPrefs();
            // ToValue hands out this same instance, so the test can read what AppVersionTracker
            // wrote into Values.
            binder.Bind<PlayerPrefsInterface>().ToValue(prefs);
            binder.Bind<BuildInfoProvider>().To<FixedBuildInfo>();
            binder.Bind<AppVersionTracker>().ToSingleton();

            // PlatformLocaleProvider's [PostConstruct] Init runs once its querier and sanitizer are
            // injected; the sanitizer's LanguageSupporter was filled by its own PostConstruct, and
            // "de-at" is not among the supported locales.
            var locale = binder.GetInstance<LocaleProvider>();
            Assert.Equal(DetectedLocale.EnglishUnitedStatesLocale.Locale, locale.GetLocaleCode());
            // Bound ToSingleton, so a second request returns the first instance and its
            // PostConstruct is not run again.
            Assert.Same(locale, binder.GetInstance<LocaleProvider>());

            // AppVersionTracker is made through its [Construct] constructor.
            binder.GetInstance<AppVersionTracker>().UpdateLastUsedAppVersion();
            Assert.Equal("1.2.3", prefs.Values[AppVersionTracker.APP_VERSION_KEY]);
        }
    }
}
