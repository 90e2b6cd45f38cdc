/*
 * Keeps the stack of screens in a ScreenGrid of layers and turns each push, replace or pop into
 * ScreenTransition objects queued on the shared ScreenTransitionQueue. Each public operation first
 * changes the grid and records the new state. It then captures the layer indices before and after,
 * picks a loading strategy (async, blocking or none) and a destroyer for the outgoing screen, and
 * enqueues the transition. Listeners attached to each transition run later, as its signals fire:
 * they place the incoming screen on its layer, update fade backdrops, set presence, and re-raise
 * intro and completion through this class's own signals. Grid changes therefore happen when a
 * method is called, while layer and fade updates wait for the transition.
 */
using strange.extensions.signal.impl;
using BravoNor;
using UnityEngine;
using BravoNor.UI;
using BravoNor.Engine;
using BravoNor.Social;

namespace BravoNor.Common
{
    public class ScreenLoaderImpl : ScreenLoader
    {
        [Inject]
        public ScreenRequestFactory ScreenRequestFactory { private get; set; }

        [Inject]
        public ScreenTransitionFactory TransitionFactory { private get; set; }

        [Inject]
        public ScreenTransitionQueue TransitionQueue { private get; set; }

        [Inject]
        public SetFadeStateSignal SetFadeStateSignal { private get; set; }

        [Inject]
        public AddScreenToLayerSignal AddScreenToLayerSignal { private get; set; }

        [Inject]
        public StartedTransitionToScreenSignal StartedTransitionToScreenSignal { private get; set; }

        [Inject]
        public ReadyToShowScreenSignal ReadyToShowScreenSignal { private get; set; }

        [Inject]
        public ScreenLoadingStrategyFactory ScreenLoadingStrategyFactory { private get; set; }

        [Inject]
        public SetPresenceStatusSignal SetPresenceStatusSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public ScreenStackStateRecorder ScreenStackStateRecorder { private get; set; }

        /// <summary>
        /// Raised once per finished transition through the AddOnce listener that each setup method
        /// attaches; it is exposed through a getter only, so callers can listen to it but not
        /// replace it.
        /// </summary>
        private readonly Signal OnTransitionCompleteSignalPrivate = new Signal();
        public Signal OnTransitionCompleteSignal
        {
            get { return OnTransitionCompleteSignalPrivate; }
        }

        private readonly Signal OnTransitionIntroCompleteSignalPrivate = new Signal();
        public Signal OnTransitionIntroCompleteSignal
        {
            get { return OnTransitionIntroCompleteSignalPrivate; }
        }

        /// <summary>
        /// Holds which screens sit on which layer; every public method reads or changes it
        /// synchronously before queuing any animation.
        /// </summary>
        private readonly ScreenGrid ScreenGrid = new ScreenGrid();

        /// <summary>
        /// Destroyer built with no screen, used when there is no outgoing screen to tear down or
        /// when the covered screen must stay alive, as in overlays.
        /// </summary>
        private readonly ScreenDestroyer NullDestroyer = new ScreenDestroyer();

        public ScreenGrid GetScreenGrid()
        {
            return ScreenGrid;
        }

        public ScreenRequest GetTopScreen()
        {
            return ScreenGrid.GetTopScreen();
        }

        /// <summary>
        /// Calls straight through to the top screen, so it expects the grid to hold at least one
        /// screen.
        /// </summary>
        public void DisableInteractionOnTopScreen()
        {
            GetTopScreen().SetIsInteractive(false);
        }

        public void OverlayScreenAsync(LoadableScreen loadableScreen)
        {
            OverlayScreen(ScreenRequestFactory.CreateScreen(loadableScreen), ScreenLoadingStrategyFactory.CreateAsyncLoader());
        }

        public void OverlayScreenBlocking(LoadableScreen loadableScreen)
        {
            OverlayScreen(ScreenRequestFactory.CreateScreen(loadableScreen), ScreenLoadingStrategyFactory.CreateBlockingLoader());
        }

        /// <summary>
        /// The top screen is captured before the push so that the transition knows what it covers.
        /// Both layer indices are read after PushToNewLayer, so they are equal: with two layers
        /// before the push, the new screen lands on layer 2 and the transition runs with 2 and 2.
        /// NullDestroyer keeps the covered screen loaded.
        /// </summary>
        public void OverlayScreen(ScreenRequest screenRequest, ScreenLoadingStrategy strategy)
        {
            var currentScreen = GetTopScreen();

            ScreenGrid.PushToNewLayer(screenRequest);
            ScreenStackStateRecorder.RecordStateChange(ScreenGrid);

            EnqueueScreenPush(currentScreen, screenRequest, strategy, NullDestroyer, GetTopLayerIndex(), GetTopLayerIndex());
        }

        /// <summary>
        /// Listeners are wired before Enqueue, so they are already in place if the queue starts the
        /// transition at once.
        /// </summary>
        private void EnqueueScreenPush(ScreenRequest currentScreen, ScreenRequest nextScreen, ScreenLoadingStrategy loadStrategy, ScreenDestroyer destroyStrategy, int currentLayerIndex, int nextLayerIndex)
        {
            var transition = CreateTransition(currentScreen, nextScreen, loadStrategy, destroyStrategy, currentLayerIndex, nextLayerIndex);
            SetupListenersForPushTransition(currentLayerIndex, nextLayerIndex, transition);

            TransitionQueue.Enqueue(transition);
        }

        private void SetupListenersForPushTransition(int currentLayerIndex, int nextLayerIndex, ScreenTransition transition)
        {
            // Every listener uses AddOnce, so each transition forwards each of its signals once
            // and drops the handler after it fires.
            transition.OnIntroComplete.AddOnce(OnTransitionIntroCompleteSignal.Dispatch);

            // nextLayerIndex is captured when the listener is set up, so the screen is parented to
            // the layer computed at request time, not to whatever the top layer is when loading
            // finishes.
            transition.ReadyToShowScreenSignal.AddOnce((screen) =>
            {
                AddScreenToLayer(nextLayerIndex, screen);
                ReadyToShowScreenSignal.Dispatch(screen);    
            });

            transition.StartedTransitionToScreenSignal.AddOnce(StartedTransitionToScreenSignal.Dispatch);

            // After the outgoing screen's outro, the fade on currentLayerIndex is set from the
            // incoming screen: faded only if that screen exists and has HasFade, using its
            // FadeAlpha and root object as the backdrop. For a push both indices are the top
            // layer, so this fades the layer the new screen occupies.
            transition.OnOutroComplete.AddOnce(() =>
            {
                var shouldFade = (transition.NextScreen != null) && transition.NextScreen.HasFade;

                var fadeValues = CreateFadeStateChange(currentLayerIndex, transition.NextScreen, shouldFade);
                SetFadeStateSignal.Dispatch(fadeValues);

                SetPresenceFromTransition(transition);
            });

            transition.OnComplete.AddOnce(OnTransitionCompleteSignal.Dispatch);
        }   

        public void ReplaceScreenAndMaintainAsync(LoadableScreen loadableScreen)
        {   
            ReplaceScreenAndMaintainAsync(ScreenRequestFactory.CreateScreen(loadableScreen));
        }

        /// <summary>
        /// Pushes onto the current top layer rather than a new one, and hands the transition a
        /// destroyer for the previous top screen, so that screen is torn down instead of kept as it
        /// is with an overlay.
        /// </summary>
        public void ReplaceScreenAndMaintainAsync(ScreenRequest screenRequest)
        {
            var currentScreen = GetTopScreen();
            ScreenGrid.PushToTopLayer(screenRequest);
            ScreenStackStateRecorder.RecordStateChange(ScreenGrid);

            ScreenLoadingStrategy strategy = ScreenLoadingStrategyFactory.CreateAsyncLoader();
            ScreenDestroyer destroyer = CreateScreenDestroyer(currentScreen);

            EnqueueScreenPush(currentScreen, screenRequest, strategy, destroyer, GetTopLayerIndex(), GetTopLayerIndex());
        }

        public void ReplaceScreenAsync(LoadableScreen loadableScreen)
        {
            ReplaceScreenAsync(ScreenRequestFactory.CreateScreen(loadableScreen));
        }

        /// <summary>
        /// The top screen is popped first. If that pop removed its layer, the new screen gets a
        /// fresh layer; otherwise it joins the top layer. previousLayerIndex is read before the pop
        /// and newLayerIndex after the push, and the outgoing screen is destroyed once the
        /// transition runs.
        /// </summary>
        public void ReplaceScreenAsync(ScreenRequest screenRequest)
        {
            var currentScreen = GetTopScreen();

            var previousLayerIndex = GetTopLayerIndex();
            var popResult = ScreenGrid.PopTopScreen();

            ChannelLogger.LogVerbose("SCREEN_LOADER", string.Format("ReplaceScreenAsync {0} result: {1}", screenRequest, popResult));

            if(popResult.WasLayerRemoved)
            {
                ScreenGrid.PushToNewLayer(screenRequest);
            }
            else
            {
                ScreenGrid.PushToTopLayer(screenRequest);
            }

            ScreenStackStateRecorder.RecordStateChange(ScreenGrid);

            var newLayerIndex = GetTopLayerIndex();

            var strategy = ScreenLoadingStrategyFactory.CreateAsyncLoader();
            var destroyer = CreateScreenDestroyer(currentScreen);

            EnqueueScreenPush(currentScreen, screenRequest, strategy, destroyer, previousLayerIndex, newLayerIndex);
        }

        /// <summary>
        /// A name matching the top screen goes through PopScreen and its full transition. A buried
        /// screen is removed from the grid at once, and nothing is queued when no screen had that
        /// name or the removed screen was hidden.
        /// </summary>
        public void PopScreenByName(string name)
        {
            var currentScreen = GetTopScreen();

            if(currentScreen.Name == name)
            {
                PopScreen();
            }
            else
            {
                var popResult = ScreenGrid.PopScreenByName(name);

                ChannelLogger.LogVerbose("SCREEN_LOADER", string.Format("PopScreenByName for: {0} result: {1}", name, popResult));
                ScreenStackStateRecorder.RecordStateChange(ScreenGrid);

                if(popResult.PoppedScreen == null)
                {
                    return;
                }

                if(popResult.WasRemovedScreenHidden)
                {
                    return;
                }

                // A pop that removed a layer gets NoLoader; a pop within a layer gets AsyncLoader
                // for the screen uncovered on that layer.
                var strategy = FindScreenLoadingStrategyForPop(popResult);

                // When the removal emptied a layer, the transition only animates the popped screen
                // out, and the layers above are shifted down after its outro.
                if(popResult.WasLayerRemoved)
                {
                    var transition = CreatePopTransition(popResult.PoppedScreen, null, strategy, popResult.LayerIndex, popResult.LayerIndex);

                    SetupListenersToCompactLayers(transition, popResult);

                    TransitionQueue.Enqueue(transition);
                }
                else
                {
                    // Within a surviving layer, the screen now visible there becomes the incoming
                    // screen, on the same layer index.
                    var newPopResult = ScreenGrid.GetVisibleScreenOnLayer(popResult.LayerIndex);
                    var transition = CreatePopTransition(popResult.PoppedScreen, newPopResult, strategy, popResult.LayerIndex, popResult.LayerIndex);

                    TransitionQueue.Enqueue(transition);
                }
            }
        }

        /// <summary>
        /// Runs after the pop, so the grid already lacks the removed layer, and the screen now at
        /// index i was at i + 1 before. Example: removing layer 1 of 4 leaves 3 layers. Two
        /// listeners move the screens of old layers 2 and 3 down to 1 and 2, clear fade on 2 and 3,
        /// and set fade on 1 and 2 from each screen's HasFade.
        /// </summary>
        private void SetupListenersToCompactLayers(ScreenTransition transition, ScreenPopResult popResult)
        {
            for(var i = popResult.LayerIndex; i < ScreenGrid.GetNumberOfActiveLayers(); ++i)
            {
                // These locals are declared inside the loop body so each lambda captures its own
                // copy; a captured for-loop variable is shared, and every listener would see its
                // final value.
                int previousLayerIndex = i + 1;
                int newLayerIndex = i;
                // topScreen is read while the listeners are set up, not when the outro ends.
                ScreenRequest topScreen = ScreenGrid.GetVisibleScreenOnLayer(i);

                transition.OnOutroComplete.AddOnce(() => 
                {
                    AddScreenToLayer(newLayerIndex, topScreen);
                    CompactFadeLayers(previousLayerIndex, newLayerIndex, null, topScreen);
                });
            }
        }

        /// <summary>
        /// The layer index and top screen are read before the pop because
        /// EnqueuePopTopScreenTransition reads the post-pop top as the incoming screen. An empty
        /// grid makes this a no-op.
        /// </summary>
        public void PopScreen()
        {
            var currentLayerIndex = GetTopLayerIndex();
            var currentScreen = GetTopScreen();

            if(currentScreen == null)
            {
                return;
            }

            var popResult = PopTopScreen();

            EnqueuePopTopScreenTransition(currentScreen, currentLayerIndex, popResult);
        }

        public void PopToScreen(string screenName)
        {
            // Unlike PopScreenByName, a missing target throws instead of returning quietly, and
            // the check runs before the grid is changed.
            if(ScreenGrid.FindScreen(screenName) == null)
            {
                throw new ScreenNotFoundOnStackException(screenName);
            }

            var currentLayerIndex = GetTopLayerIndex();
            var currentScreen = GetTopScreen();

            // The target is already on top, so there is nothing to pop.
            if(currentScreen.Name == screenName)
            {
                return;
            }

            // Otherwise the top screen is popped first, so the loop below animates only the screens
            // beneath it.
            var popSingleResult = PopTopScreen();
            var multiplePopResult = PopAndUnloadAllScreensToScreen(screenName);

            // sometimes when using PopToScreen to close multiple popups, 
            // the first of the screens closed are the ones from below it.
            // if you are doing that, you probably don't need the last screens
            var topPopResult = multiplePopResult.PoppedScreen == null ? popSingleResult : multiplePopResult;

            // The outgoing screen is the original top, so one transition animates it away to the
            // target, with its strategy chosen from topPopResult.
            EnqueuePopTopScreenTransition(currentScreen, currentLayerIndex, topPopResult);
        }

        /// <summary>
        /// Must run after the grid has been popped, because the incoming screen and its layer are
        /// read from the grid's new top.
        /// </summary>
        private void EnqueuePopTopScreenTransition(ScreenRequest currentScreen, int currentLayerIndex, ScreenPopResult popResult)
        {
            var nextScreen = GetTopScreen();
            var nextLayerIndex = GetTopLayerIndex();

            var strategy = FindScreenLoadingStrategyForPop(popResult);
            var transition = CreatePopTransition(currentScreen, nextScreen, strategy, currentLayerIndex, nextLayerIndex);

            TransitionQueue.Enqueue(transition);
        }

        /// <summary>
        /// Pops until the top screen has nextScreenName or the grid is empty, queuing one NoLoader
        /// transition per removed screen with no incoming screen, so each is only animated out and
        /// destroyed. A name that matches no screen empties the grid. Returns the last pop's
        /// result, or a fresh ScreenPopResult when nothing was popped, which PopToScreen detects
        /// through a null PoppedScreen.
        /// </summary>
        private ScreenPopResult PopAndUnloadAllScreensToScreen(string nextScreenName)
        {
            var currentScreen = GetTopScreen();
            var previousLayerIndex = GetTopLayerIndex();

            var popResult = new ScreenPopResult();

            while (currentScreen != null && currentScreen.Name != nextScreenName)
            {
                popResult = ScreenGrid.PopTopScreen();
                ScreenStackStateRecorder.RecordStateChange(ScreenGrid);

                var strategy = ScreenLoadingStrategyFactory.CreateNoLoader();

                var transition = CreatePopTransition(currentScreen, null, strategy, GetTopLayerIndex(), previousLayerIndex);

                TransitionQueue.Enqueue(transition);

                currentScreen = GetTopScreen();
            }

            return popResult;
        }

        private ScreenPopResult PopTopScreen()
        {
            var popResult = ScreenGrid.PopTopScreen();
            ScreenStackStateRecorder.RecordStateChange(ScreenGrid);
            ChannelLogger.LogVerbose("SCREEN_LOADER", string.Format("PopTopScreen result: {0}", popResult));
            return popResult;
        }

        /// <summary>
        /// Clamped at zero so an empty grid reports layer 0 instead of -1; with three active layers
        /// it returns 2.
        /// </summary>
        public int GetTopLayerIndex()
        {
            return Mathf.Max(ScreenGrid.GetNumberOfActiveLayers() - 1, 0);
        }

        private ScreenLoadingStrategy FindScreenLoadingStrategyForPop(ScreenPopResult popResult)
        {
            ScreenLoadingStrategy loadScreenStrategy;

            if(popResult.WasLayerRemoved)
            {
                loadScreenStrategy = ScreenLoadingStrategyFactory.CreateNoLoader();
            }
            else
            {
                loadScreenStrategy = ScreenLoadingStrategyFactory.CreateAsyncLoader();
            }

            return loadScreenStrategy;
        }

        /// <summary>
        /// Pop transitions destroy the outgoing screen whenever there is one, and their listeners
        /// skip the show path when nextScreen is null.
        /// </summary>
        private ScreenTransition CreatePopTransition(ScreenRequest currentScreen, ScreenRequest nextScreen, ScreenLoadingStrategy loadStrategy, int previousLayerIndex, int newLayerIndex)
        {
            ScreenDestroyer destroyScreenStrategy = CreateScreenDestroyer(currentScreen);

            var transition = CreateTransition(currentScreen, nextScreen, loadStrategy, destroyScreenStrategy, previousLayerIndex, newLayerIndex);

            SetupListenersForPopTransition(previousLayerIndex, newLayerIndex, transition);

            return transition;
        }

        /// <summary>
        /// Both top-layer flags compare against the top index after the grid change. An overlay
        /// sets both to true. A PopScreen that removes layer 2 gives 2 against a top of 1, so the
        /// outgoing flag is false and the incoming flag (1 against 1) is true.
        /// </summary>
        private ScreenTransition CreateTransition(ScreenRequest currentScreen, ScreenRequest nextScreen, ScreenLoadingStrategy loadStrategy, ScreenDestroyer destroyStrategy, int currentLayerIndex, int nextLayerIndex)
        {
            int newLayerIndex = GetTopLayerIndex();
            bool isCurrentScreenOnTopLayer = currentLayerIndex == newLayerIndex;
            bool isNextScreenOnTopLayer = nextLayerIndex == newLayerIndex;

            ScreenTransition transition = TransitionFactory.CreateTransition(currentScreen, isCurrentScreenOnTopLayer, nextScreen, isNextScreenOnTopLayer, loadStrategy, destroyStrategy);

            return transition;
        }

        private void SetupListenersForPopTransition(int currentLayerIndex, int newLayerIndex, ScreenTransition transition)
        {
            transition.OnIntroComplete.AddOnce(OnTransitionIntroCompleteSignal.Dispatch);

            // The show listeners are attached only when there is an incoming screen, because
            // AddScreenToLayer reads its RootGameObject.
            if(transition.NextScreen != null)
            {
                transition.ReadyToShowScreenSignal.AddOnce((screen) =>
                {
                    AddScreenToLayer(newLayerIndex, screen);
                    ReadyToShowScreenSignal.Dispatch(screen);    
                });
                transition.StartedTransitionToScreenSignal.AddOnce(StartedTransitionToScreenSignal.Dispatch);
            }

            // After the outro, fade is cleared on the old layer and set on the new layer from the
            // incoming screen, and presence changes only when that screen's config asks for it.
            transition.OnOutroComplete.AddOnce(() => 
            {
                CompactFadeLayers(currentLayerIndex, newLayerIndex, transition.CurrentScreen, transition.NextScreen);
                SetPresenceFromTransition(transition);
            });

            transition.OnComplete.AddOnce(OnTransitionCompleteSignal.Dispatch);
        }

        /// <summary>
        /// Sends the screen's root object and target layer index to the layer view through
        /// AddScreenToLayerSignal.
        /// </summary>
        private void AddScreenToLayer(int newLayerIndex, ScreenRequest screen)
        {
            ScreenToLayerValues screenToLayerValues = new ScreenToLayerValues
            {
                Screen = screen.RootGameObject,
                Layer = newLayerIndex
            };
            
            AddScreenToLayerSignal.Dispatch(screenToLayerValues);
        }

        /// <summary>
        /// Two fade instructions are sent in order: first clear fade on currentLayerIndex, then set
        /// newLayerIndex from nextScreen. When the indices match, the second instruction is the
        /// last one applied to that layer.
        /// </summary>
        private void CompactFadeLayers(int currentLayerIndex, int newLayerIndex, ScreenRequest currentScreen, ScreenRequest nextScreen)
        {
            var currentFadeInstruction = CreateFadeStateChange(currentLayerIndex, currentScreen, false);
            SetFadeStateSignal.Dispatch(currentFadeInstruction);

            bool shouldFade = (nextScreen != null) && nextScreen.HasFade;

            var nextFadeInstruction = CreateFadeStateChange(newLayerIndex, nextScreen, shouldFade);
            SetFadeStateSignal.Dispatch(nextFadeInstruction);
        }

        /// <summary>
        /// A null screen yields alpha 0 and no backdrop object, which is how a layer's fade is
        /// cleared.
        /// </summary>
        private FadeStateValues CreateFadeStateChange(int newLayerIndex, ScreenRequest screen, bool shouldFade)
        {
            float fadeAlpha = (screen != null) ? screen.Request.ScreenConfig.FadeAlpha : 0f;
            GameObject screenGameObject = (screen != null) ? screen.RootGameObject : null;
            
            return new FadeStateValues()
            {
                IsFaded = shouldFade,
                Layer = newLayerIndex,
                FadeAlpha = fadeAlpha,
                ToBackdrop = screenGameObject
            };
        }

        /// <summary>
        /// Every link from NextScreen to ScreenConfig is null-checked, and KeepPreviousPresence
        /// leaves presence untouched, so only screens with an explicit presence change it.
        /// </summary>
        private void SetPresenceFromTransition(ScreenTransition transition)
        {
            if(transition.NextScreen != null && 
                transition.NextScreen.Request != null &&
                transition.NextScreen.Request.ScreenConfig != null &&
                transition.NextScreen.Request.ScreenConfig.Presence != HeroesPresenceKey.KeepPreviousPresence)
            {
                SetPresenceStatusSignal.Dispatch(transition.NextScreen.Request.ScreenConfig.Presence);
            }
        }

        public void PopToScreenThenPushAndMaintainAsync(string nextScreenName, LoadableScreen loadableScreen)
        {
            PopToScreenThenPushAndMaintainAsync(nextScreenName, ScreenRequestFactory.CreateScreen(loadableScreen));
        }

        /// <summary>
        /// The popped screens are animated out one by one. The new screen is then pushed onto what
        /// remains, with no outgoing screen and NullDestroyer, so the screen named nextScreenName
        /// is not destroyed. previousLayerIndex is the top layer from before any popping.
        /// </summary>
        public void PopToScreenThenPushAndMaintainAsync(string nextScreenName, ScreenRequest screenToLoad)
        {
            var previousLayerIndex = GetTopLayerIndex();

            PopAndUnloadAllScreensToScreen(nextScreenName);
            
            ScreenGrid.PushToTopLayer(screenToLoad);
            ScreenStackStateRecorder.RecordStateChange(ScreenGrid);

            EnqueueScreenPush(null, screenToLoad, ScreenLoadingStrategyFactory.CreateAsyncLoader(), NullDestroyer, previousLayerIndex, GetTopLayerIndex());
        }

        public void PopToScreenThenReplaceAndMaintainAsync(string nextScreenName, LoadableScreen loadableScreen)
        {
            PopToScreenThenReplaceAndMaintainAsync(nextScreenName, ScreenRequestFactory.CreateScreen(loadableScreen));
        }

        /// <summary>
        /// Like the push variant, except that the surviving target screen becomes the outgoing
        /// screen and gets a real destroyer, so it is replaced rather than kept.
        /// </summary>
        public void PopToScreenThenReplaceAndMaintainAsync(string nextScreenName, ScreenRequest screenToLoad)
        {
            PopAndUnloadAllScreensToScreen(nextScreenName);

            var currentScreen = ScreenGrid.GetTopScreen();
            ScreenGrid.PushToTopLayer(screenToLoad);
            ScreenStackStateRecorder.RecordStateChange(ScreenGrid);

            ScreenLoadingStrategy strategy = ScreenLoadingStrategyFactory.CreateAsyncLoader();
            ScreenDestroyer destroyer = CreateScreenDestroyer(currentScreen);

            EnqueueScreenPush(currentScreen, screenToLoad, strategy, destroyer, GetTopLayerIndex(), GetTopLayerIndex());
        }

        public void PopAllAndShow(LoadableScreen screen)
        {
            PopAllAndShow(ScreenRequestFactory.CreateScreen(screen));
        }

        /// <summary>
        /// The top screen is removed directly from the grid because the final push transition
        /// animates it out and destroys it. The screens beneath are popped through
        /// PopAndUnloadAllScreensToScreen, each with its own NoLoader transition, before nextScreen
        /// is pushed.
        /// </summary>
        public void PopAllAndShow(ScreenRequest nextScreen)
        {
            ScreenRequest currentScreen = GetTopScreen();
            int currentLayerIndex = GetTopLayerIndex();

            ScreenGrid.PopTopScreen();
            PopAndUnloadAllScreensToScreen(string.Empty);
            ScreenGrid.PushToTopLayer(nextScreen);
            ScreenStackStateRecorder.RecordStateChange(ScreenGrid);
            ScreenLoadingStrategy strategy = ScreenLoadingStrategyFactory.CreateAsyncLoader();
            ScreenDestroyer destroyer = CreateScreenDestroyer(currentScreen);

            EnqueueScreenPush(currentScreen, nextScreen, strategy, destroyer, currentLayerIndex, GetTopLayerIndex());
        }

        /// <summary>
        /// Returns the shared NullDestroyer when there is no screen, so callers can always pass the
        /// result to a transition without a null check.
        /// </summary>
        private ScreenDestroyer CreateScreenDestroyer(ScreenRequest currentScreen)
        {
            var shouldDestroyScreen = currentScreen != null;
            return shouldDestroyScreen ? new ScreenDestroyer(currentScreen) : NullDestroyer;
        }
    }
}
