/*
 * Supplies the three ways a transition can load its incoming screen, all built by
 * ScreenLoadingStrategyFactory from injected shared dependencies. Each strategy's Load stores the
 * screen and, for the loading strategies, the completion callback.
 * DispatchLoadStrategyFinishedSignal later reports the stored screen on a load-finished signal:
 * Yes for the async and blocking loaders, No for the no-load one. Because a strategy holds the
 * state of one load, the factory returns a new instance on every call.
 */
using BravoNor.Common;
using BravoNor.Inventory;
using UnityEngine;
using strange.extensions.signal.impl;
using System;

namespace BravoNor
{
    public class YesLoadFinishedSignal : Signal<ScreenRequest>
    {
    }

    public class NoLoadFinishedSignal : Signal<ScreenRequest>
    {
    }

    public class ScreenLoadingStrategyFactory
    {
        [Inject]
        public AsyncScheduler JobScheduler { private get; set; }

        [Inject]
        public ScreenTransitionViewFactory ScreenTransitionViewFactory { private get; set; }

        [Inject]
        public YesLoadFinishedSignal YesLoadFinishedSignal { private get; set; }

        [Inject]
        public NoLoadFinishedSignal NoLoadFinishedSignal { private get; set; }

        public ScreenLoadingStrategy CreateAsyncLoader()
        {
            return new AsyncScreenLoadingStrategy(JobScheduler, YesLoadFinishedSignal, ScreenTransitionViewFactory);
        }

        public ScreenLoadingStrategy CreateBlockingLoader()
        {
            return new BlockingScreenLoadingStrategy(YesLoadFinishedSignal, ScreenTransitionViewFactory);
        }

        public ScreenLoadingStrategy CreateNoLoader()
        {
            return new NoLoadScreenLoadingStrategy(NoLoadFinishedSignal);
        }
    }

    /// <summary>
    /// Waits for two separate events from the screen's load coroutine, loaded and ready, and calls
    /// back once both flags are set, in whichever order they arrive.
    /// </summary>
    public class AsyncScreenLoadingStrategy : ScreenLoadingStrategy
    {
        private readonly AsyncScheduler JobScheduler;
        private readonly Signal<ScreenRequest> FinishedLoadingSignal;
        private readonly ScreenTransitionViewFactory ViewFactory;

        private ScreenRequest Screen;
        private Action Callback;

        private bool ScreenLoaded;
        private bool ScreenReady;

        public AsyncScreenLoadingStrategy(AsyncScheduler jobScheduler, Signal<ScreenRequest> finishedLoadingSignal, ScreenTransitionViewFactory viewFactory)
        {
            JobScheduler = jobScheduler;
            FinishedLoadingSignal = finishedLoadingSignal;
            ViewFactory = viewFactory;
        }

        /// <summary>
        /// Specialized transition views for the screen's name are requested first; the screen
        /// itself then loads as a coroutine on the injected scheduler instead of inside this call.
        /// </summary>
        public void Load(ScreenRequest screen, ResourceInstantiator instantiator, Action callback)
        {
            Screen = screen;
            Callback = callback;

            ViewFactory.LoadSpecializedTransitions(screen.Name);

            var coroutine = screen.LoadScreenAsync(instantiator, HandleScreenLoaded, HandleScreenReady);
            JobScheduler.ScheduleCoroutine(coroutine);
        }

        /// <summary>
        /// The request is told about the load as soon as the loaded event arrives, even if ready
        /// has not come yet.
        /// </summary>
        private void HandleScreenLoaded()
        {
            Screen.Request.OnScreenLoaded();
            ScreenLoaded = true;
            CheckForLoadedAndReady();
        }

        private void HandleScreenReady()
        {
            ScreenReady = true;
            CheckForLoadedAndReady();
        }

        /// <summary>
        /// Either handler may arrive second, and the callback fires on whichever call finds both
        /// flags true. The flags are never reset, so one instance serves one load.
        /// </summary>
        private void CheckForLoadedAndReady()
        {
            if(ScreenLoaded && ScreenReady)
            {
                Callback.Invoke();
            }
        }

        public void DispatchLoadStrategyFinishedSignal()
        {
            FinishedLoadingSignal.Dispatch(Screen);
        }
    }

    /// <summary>
    /// Loads within the Load call and forwards readiness straight to the callback, with no second
    /// event to wait for.
    /// </summary>
    public class BlockingScreenLoadingStrategy : ScreenLoadingStrategy
    {
        private readonly Signal<ScreenRequest> FinishedLoadingSignal;
        private readonly ScreenTransitionViewFactory ViewFactory;

        private ScreenRequest Screen;
        private Action Callback;

        public BlockingScreenLoadingStrategy(Signal<ScreenRequest> finishedLoadingSignal, ScreenTransitionViewFactory viewFactory)
        {
            FinishedLoadingSignal = finishedLoadingSignal;
            ViewFactory = viewFactory;
        }

        public void Load(ScreenRequest screen, ResourceInstantiator instantiator, Action callback)
        {
            Screen = screen;
            Callback = callback;

            ViewFactory.LoadSpecializedTransitions(screen.Name);

            // OnScreenLoaded runs after LoadScreen returns, so if LoadScreen reports ready
            // synchronously, the callback runs before OnScreenLoaded, which is the reverse of the
            // async strategy's order.
            Screen.LoadScreen(instantiator, HandleScreenReady);
            Screen.Request.OnScreenLoaded();
        }

        private void HandleScreenReady()
        {
            Callback.Invoke();
        }

        public void DispatchLoadStrategyFinishedSignal()
        {
            FinishedLoadingSignal.Dispatch(Screen);
        }
    }

    /// <summary>
    /// Used for transitions whose incoming screen needs no loading, such as pops that remove a
    /// layer or unload screens one by one.
    /// </summary>
    public class NoLoadScreenLoadingStrategy : ScreenLoadingStrategy
    {
        private readonly Signal<ScreenRequest> FinishedLoadingSignal;

        private ScreenRequest Screen;

        public NoLoadScreenLoadingStrategy(Signal<ScreenRequest> finishedLoadingSignal)
        {
            FinishedLoadingSignal = finishedLoadingSignal;
        }

        public void Load(ScreenRequest screen, ResourceInstantiator instantiator, Action callback)
        {
            Screen = screen;
            // The callback is invoked synchronously and no transition views are requested, so Load
            // completes within the call.
            callback.Invoke();
        }

        public void DispatchLoadStrategyFinishedSignal()
        {
            FinishedLoadingSignal.Dispatch(Screen);
        }
    }
}
