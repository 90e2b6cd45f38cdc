/*
 * Runs one screen change as a chain of view and load callbacks. Configure supplies the outgoing
 * and incoming screens, their top-layer flags, the load strategy and the destroyer. Start then
 * makes the current screen non-interactive and plays the view's intro. When the intro ends, old
 * screens are destroyed, unused assets may be unloaded, and the strategy loads the next screen;
 * its callback makes that screen interactive and plays the outro. After the outro, specialized
 * transitions may be unloaded, the next screen's HUD is applied, and OnOutroComplete and
 * OnComplete fire.
 */
using System;
using BravoNor.Application;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.UI;
using UnityEngine;
using UnityEngine.UI;
using AutomationTimeRecorder = BravoNor.AutomationServer.AutomationTimeRecorder;

namespace BravoNor.Common
{
    public class ScreenTransition
    {
        /// <summary>
        /// OnIntroComplete is dispatched right after the load is requested. If the strategy calls
        /// back before Load returns, ReadyToShowScreenSignal fires first; otherwise it fires after
        /// OnIntroComplete.
        /// </summary>
        public readonly strange.extensions.signal.impl.Signal OnIntroComplete = new strange.extensions.signal.impl.Signal();
        public readonly strange.extensions.signal.impl.Signal<ScreenRequest> StartedTransitionToScreenSignal = new strange.extensions.signal.impl.Signal<ScreenRequest>();
        public readonly strange.extensions.signal.impl.Signal<ScreenRequest> ReadyToShowScreenSignal = new strange.extensions.signal.impl.Signal<ScreenRequest>();
        public readonly strange.extensions.signal.impl.Signal OnOutroComplete = new strange.extensions.signal.impl.Signal();
        public readonly strange.extensions.signal.impl.Signal OnComplete = new strange.extensions.signal.impl.Signal();

        private readonly ResourceInstantiator ResourceLoader;
        private readonly GenericSoundSignal SoundSignal;
        private readonly ApplyTopHudConfigSignal ApplyTopHudConfigSignal;
        private readonly ScreenTransitionView View;
        private readonly AutomationTimeRecorder TimeRecorder;
        private readonly IRoutineRunner RoutineRunner;
        private readonly ScreenTransitionViewFactory ViewFactory;

        /// <summary>
        /// Public fields set by Configure and reported by ToString. ScreenDestroyer and
        /// LoadStrategy must be non-null before the intro ends.
        /// </summary>
        public ScreenDestroyer ScreenDestroyer;
        public ScreenRequest NextScreen;
        public ScreenLoadingStrategy LoadStrategy;
        public ScreenRequest CurrentScreen;

        /// <summary>
        /// Only screens on the top layer drive the top HUD; when these flags are false, the HUD
        /// steps for that screen are skipped.
        /// </summary>
        private bool IsCurrentScreenOnTopLayer;
        private bool IsNextScreenOnTopLayer;

        /// <summary>
        /// Taken from TimeRecorder in Start and passed to RecordTransitionTime once the next screen
        /// is shown.
        /// </summary>
        private float StartTime;

        public ScreenTransition( ScreenTransitionView view,
                                 ResourceInstantiator resourceLoader,
                                 GenericSoundSignal soundSignal,
                                 ApplyTopHudConfigSignal applyHudConfigSignal,
                                 AutomationTimeRecorder timeRecorder,
                                 IRoutineRunner routineRunner,                               
                                 ScreenTransitionViewFactory viewFactory
                                )
        {
            View = view;
            ResourceLoader = resourceLoader;
            ApplyTopHudConfigSignal = applyHudConfigSignal;
            SoundSignal = soundSignal;
            TimeRecorder = timeRecorder;
            RoutineRunner = routineRunner;
            ViewFactory = viewFactory;
        }

        /// <summary>
        /// Must be called before Start; it only stores values and starts nothing.
        /// </summary>
        public void Configure( ScreenRequest currentScreen,
                               bool isCurrentOnTopLayer,
                               ScreenRequest nextScreen,
                               bool isNextOnTopLayer,
                               ScreenLoadingStrategy loadStrategy,
                               ScreenDestroyer destroyer )
        {
            CurrentScreen = currentScreen;
            IsCurrentScreenOnTopLayer = isCurrentOnTopLayer;
            NextScreen = nextScreen;
            IsNextScreenOnTopLayer = isNextOnTopLayer;
            LoadStrategy = loadStrategy;
            ScreenDestroyer = destroyer;
        }

        public void Start()
        {
            // A null next screen is allowed; every screen-specific step in this class checks for
            // it and skips.
            if ( NextScreen != null )
            {
                StartedTransitionToScreenSignal.Dispatch( NextScreen );
            }

            StartTime = TimeRecorder.GetCurrentTime();
            DisableTopScreen();

            // This listener is only removed in HandleOutroComplete, together with the outro
            // listener.
            View.GetIntroCompleteSignal().AddListener( HandleIntroComplete );
            View.PlayIntro();
        }

        private void DisableTopScreen()
        {
            if ( CurrentScreen != null )
            {
                // Turns off the outgoing screen's input before the intro starts, so it is not
                // usable while the transition plays.
                CurrentScreen.SetIsInteractive( false );

                // NOTE - HUD set inactive delayed until it is covered up by this opaque transition or not.
                // Hence, if screen gets covered-up with transition, then no HUD visual flicker observed when ContainToCurrentAreaOnly == true.
                if ( CurrentScreen.NeedsToLoad == false && IsCurrentScreenOnTopLayer )
                {
                    ShowInactiveHudForScreen( CurrentScreen );
                }
            }
        }

        private void HandleIntroComplete()
        {
            // Runs before the optional unload, so assets used only by the destroyed screens can
            // count as unused.
            ScreenDestroyer.DestroyOldScreens();

            // The view decides whether to unload assets; if not, loading starts in this same call.
            if ( View.ShouldUnloadUnusedResources() )
            {
                RoutineRunner.StartCoroutine( UnloadResourcesAndLoadNextScene() );
            }
            else
            {
                LoadNextScreen();
            }
        }

        private System.Collections.IEnumerator UnloadResourcesAndLoadNextScene()
        {
            // NOTE - Needed to ensure unloading of assets doesn't delete assets that are currently used in the scene being destroyed.
            yield return null;

            // The next screen is loaded only after the coroutine resumes from this yield.
            yield return ResourceLoader.UnloadUnusedAssets();
            LoadNextScreen();
        }

        private void LoadNextScreen()
        {
            // HandleScreenLoaded runs when the strategy reports that the next screen has loaded.
            LoadStrategy.Load( NextScreen, ResourceLoader, HandleScreenLoaded );
            OnIntroComplete.Dispatch();
        }

        private void HandleScreenLoaded()
        {
            if ( NextScreen != null )
            {
                ReadyToShowScreenSignal.Dispatch( NextScreen );
            }

            // Lets the strategy announce its own completion before the next screen is configured.
            LoadStrategy.DispatchLoadStrategyFinishedSignal();
            ConfigureNextScreen();

            View.GetOutroCompleteSignal().AddListener( HandleOutroComplete );
            View.PlayOutro();
        }

        private void ConfigureNextScreen()
        {
            if ( NextScreen != null )
            {
                DispatchSoundEventForScreenLoaded(NextScreen);
                // Interactivity comes from the request, so the screen stays non-interactive if
                // IsShouldBeInteractive returns false.
                NextScreen.SetIsInteractive( NextScreen.Request.IsShouldBeInteractive() );

                // NOTE - HUD activated once screen is available.
                if ( IsNextScreenOnTopLayer )
                {
                    ShowInactiveHudForScreen( NextScreen );
                }
            }
        }

        /// <summary>
        /// Applies a screen's HUD marked as non-interactive; a screen without a HUD config leaves
        /// the HUD untouched.
        /// </summary>
        private void ShowInactiveHudForScreen(ScreenRequest screen)
        {
            TopHudConfig screenHudConfig = FindTopHudConfigFromScreenRequest( screen );
            if ( screenHudConfig != null )
            {
                // NOTE - To distinguish from active HUD, mark HudConfig as having interaction disallowed before configuring.
                TopHudConfig inactiveHudConfig = TopHudConfig.CloneHudConfig( screenHudConfig );
                // Set on the value returned by CloneHudConfig, not on screenHudConfig itself;
                // EnableTopHud later applies the screen's own config.
                inactiveHudConfig.DisallowInteraction = true;

                ApplyTopHudConfigSignal.Dispatch( inactiveHudConfig );
            }
        }

        private void DispatchSoundEventForScreenLoaded( ScreenRequest screen )
        {
            // For a screen named Game, this dispatches Play_ScreenLoaded_Game.
            GenericSoundData data = new GenericSoundData( "Play_ScreenLoaded_" + screen.Name );
            SoundSignal.Dispatch( data );
        }

        private TopHudConfig FindTopHudConfigFromScreenRequest( ScreenRequest screen )
        {
            // Checks every link of the chain, so a screen without a request or config simply has
            // no HUD.
            if ( screen == null || screen.Request == null || screen.Request.ScreenConfig == null )
            {
                return null;
            }
            
            return screen.Request.ScreenConfig.HudConfig;
        }
        
        private void HandleOutroComplete()
        {
            View.GetOutroCompleteSignal().RemoveListener( HandleOutroComplete );
            View.GetIntroCompleteSignal().RemoveListener( HandleIntroComplete );

            // Both listeners are detached first, so later intro or outro signals from the same
            // view no longer reach this transition.
            RoutineRunner.StartCoroutine( UnloadSpecializedTransitionsAndShowNextScreen() );
        }

        private System.Collections.IEnumerator UnloadSpecializedTransitionsAndShowNextScreen()
        {
            string currentScreenName = CurrentScreen == null ? string.Empty : CurrentScreen.Name;
            string nextScreenName = NextScreen == null ? string.Empty : NextScreen.Name;

            // Specialized transitions are unloaded only when the destroyer's Contains returns true
            // for the outgoing screen.
            if ( ScreenDestroyer.Contains( CurrentScreen ) )
            {
                yield return ViewFactory.UnloadSpecializedTransitions( currentScreenName, nextScreenName ); 
            }

            ShowNextScene();
        }

        private void ShowNextScene()
        {
            if ( NextScreen != null )
            {
                if ( IsNextScreenOnTopLayer )
                {
                    EnableTopHud();
                }

                // Lets the request react to being fully shown before the completion signals fire.
                NextScreen.Request.OnScreenFullyShown();
            }

            OnOutroComplete.Dispatch();
            OnComplete.Dispatch();

            // Timing is recorded after OnOutroComplete and OnComplete are dispatched, and only
            // when there is a next screen.
            if ( NextScreen != null ) TimeRecorder.RecordTransitionTime( NextScreen, StartTime );
        }

        private void EnableTopHud()
        {
            // Applies the screen's own config, replacing the non-interactive HUD applied during
            // the transition.
            TopHudConfig hudConfig = FindTopHudConfigFromScreenRequest( NextScreen );
            if ( hudConfig != null )
            {
                ApplyTopHudConfigSignal.Dispatch( hudConfig );
            }
        }

        public override string ToString()
        {
            return $"Prev: {CurrentScreen}, Next {NextScreen}, Strategy {LoadStrategy}, Destroyer {ScreenDestroyer}";
        }
    }
}
