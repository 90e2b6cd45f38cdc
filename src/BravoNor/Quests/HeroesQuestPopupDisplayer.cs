/*
 * Shows every queued quest popup one after another on a blocking overlay screen, then reports
 * completion. DisplayAllQueuedPopups registers the caller's callback. It loads an overlay screen
 * only when no pass is active and the queue has items. Once the screen is visible, popups are
 * popped and shown one at a time, and each popup's completion destroys it and advances the queue.
 * Showing a popup also records its progression state and persists player progress. An empty queue
 * pops the screen, clears Active and fires all waiting callbacks once.
 */
using System;
using BravoNor.Common;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.UI;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Quests
{
    public class HeroesQuestPopupDisplayer : QuestPopupDisplayer
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public IInjectionBinder InjectionBinder { private get; set; }

        [Inject]
        public QuestPopupQueue QuestPopupQueue { private get; set; }

        [Inject]
        public QuestPopupFactory QuestPopupFactory { private get; set; }

        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }

        private bool Active;

        private readonly Signal OnCompleteSignal = new Signal();

        private GameObject InstantiatedScreen;

        public void DisplayAllQueuedPopups(Action onComplete)
        {
            // Registered before the Active check, so a call made during a running pass simply
            // joins the callbacks dispatched when that pass ends.
            OnCompleteSignal.AddOnce(onComplete);

            if (Active)
            {
                return;
            }

            // With an empty queue no screen is loaded and the callback fires immediately.
            if (QuestPopupQueue.IsEmpty())
            {
                OnCompleteSignal.Dispatch();
                return;
            }

            // Set before the asynchronous screen load, so later calls wait on the same pass
            // instead of opening a second screen.
            Active = true;

            PrefabListLoadableScreen screen = InjectionBinder.GetInstance<PrefabListLoadableScreen>();
            screen.Name = "QuestPopupsScreen";
            screen.ScreenConfig.UseFade = true;
            screen.ScreenConfig.HudConfig = TopHudConfig.CloneHudConfig(TopHudConfig.VisibleConfig);
            screen.ScreenConfig.HudConfig.DisallowInteraction = true;
            screen.PrefabPaths.Add("Prefabs/UI/EmptyOverlay");
            screen.OnVisibleSignal = new Signal();
            screen.OnVisibleSignal.AddOnce(HandleScreenShown);
            screen.PrefabInstantiatedSignal = new Signal<string, GameObject>();
            // Captures the overlay prefab instance, which ShowPopup passes to the factory as the
            // popup's parent.
            screen.PrefabInstantiatedSignal.AddListener(HandleScreenInstantiated);
            ScreenLoader.OverlayScreenBlocking(screen);
        }

        private void HandleScreenInstantiated(string path, GameObject obj)
        {
            InstantiatedScreen = obj;
        }

        /// <summary>
        /// The queue is not touched until the overlay is visible.
        /// </summary>
        private void HandleScreenShown()
        {
            AdvanceQueueOrComplete();
        }

        /// <summary>
        /// Popups are strictly sequential: the next one is popped only when the current popup
        /// signals completion.
        /// </summary>
        private void AdvanceQueueOrComplete()
        {
            if (QuestPopupQueue.IsEmpty())
            {
                CompleteAndRelease();
            }
            else
            {
                QuestPopupConfig questPopup = QuestPopupQueue.Pop();
                ShowPopup(questPopup);
            }
        }

        private void ShowPopup(QuestPopupConfig questPopup)
        {
            QuestPopupFactory.CreatePopup(questPopup, InstantiatedScreen, OnPopupCreated);

            // Completed and HeroCompleted popups mark their rewards as displayed, while every
            // other popup type records ViewedPopup, and both paths are persisted immediately.
            if (questPopup.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.Completed
                || questPopup.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.HeroCompleted)
            {
                QuestProgressProvider.MarkRewardsDisplayed(questPopup.QuestId);
            }
            else
            {
                QuestProgressProvider.SetQuestProgressionState(
                    questPopup.QuestId, ProgressionState.ViewedPopup);
            }

            QuestProgressProvider.PersistPlayerProgress();
        }


        private void OnPopupCreated(QuestPopupView view)
        {
            // The listener is attached before Play, so a popup that completes right away is still
            // handled.
            view.CompleteSignal.AddListener(() => { OnPopupComplete(view); });
            view.Play();
        }

        private void OnPopupComplete(QuestPopupView view)
        {
            GameObject.Destroy(view.gameObject);
            AdvanceQueueOrComplete();
        }

        private void CompleteAndRelease()
        {
            // Active is cleared before dispatching, so a callback that calls
            // DisplayAllQueuedPopups starts a fresh pass rather than being absorbed.
            Active = false;
            ScreenLoader.PopScreenByName("QuestPopupsScreen");
            OnCompleteSignal.Dispatch();
        }
    }
}
