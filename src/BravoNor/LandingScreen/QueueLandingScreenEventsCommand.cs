/*
 * Rebuilds the landing screen's event queue. It clears the event manager, then queues deferred
 * actions for due tutorials, the store tutorial and the zombie headquarters unlock, each tagged
 * with a sort order. Only when none of those were queued does it add quest popups, a
 * scheduled-event display and the Draper interstitial. The interstitial's action turns the top and
 * bottom HUD interactive again. Queued actions run later, when the manager fires them through
 * FireLandingScreenEventsCommand, so this command only decides what is due.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Quests;
using BravoNor.ScheduledEvents;
using BravoNor.Store;
using BravoNor.UI;
using BravoNor.Tutorial;
using BravoNor.Draper;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace BravoNor.LandingScreen
{
    public class QueueLandingScreenEventsCommand : HeroesCommand
    {
        /// <summary>
        /// Screen name used both to find the landing screen on the screen grid and as the base
        /// screen for tutorial checks and requests.
        /// </summary>
        private const string LandingScreen = "LandingScreen";

        /// <summary>
        /// Built in Execute from the injected UserService before QueueEvents reads it.
        /// </summary>
        private QuestUnlockTutorialTrigger QuestUnlockTutorialTrigger;

        [Inject]
        public LandingScreenEventManager LandingScreenEventManager { private get; set; }

        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }

        [Inject]
        public StoreTutorialScreenManager StoreTutorialScreenManager { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        [Inject]
        public ZombieHqUnlockSequenceStartSignal UnlockZombieHqSignal { private get; set; }

        [Inject]
        public HeroesDraperInterstitialCoordinator HeroesDraperInterstitialCoordinator { private get; set; }

        [Inject]
        public TutorialManager TutorialManager { private get; set; }

        [Inject]
        public ISyncCoordinator ServerSyncCoordinator { private get; set; }

        [Inject]
        public ApplyTopHudConfigSignal ApplyTopHudConfigSignal { private get; set; }

        [Inject]
        public EnableBottomHudSignal EnableBottomHudSignal { private get; set; }

        [Inject]
        public QueueQuestPopupsFromCondensedQuestRecordHistorySignal QueueQuestPopupsFromCondensedQuestRecordHistorySignal { private get; set; }

        [Inject]
        public ClearQuestRecordHistorySignal ClearQuestRecordHistorySignal { private get; set; }

        [Inject]
        public ShowQuestPopupsFromQueueSignal ShowQuestPopupsFromQueueSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public TutorialTriggerAdapterFactory TutorialTriggerAdapterFactory { private get; set; }

        [Inject]
        public ScheduledEventLandingScreenEventGenerator ScheduledEventLandingScreenEventGenerator { private get; set; }

        [Inject]
        public QuestPopupQueue QuestPopupQueue { private get; set; }

        public override void Execute()
        {
            // ClearEvents runs first so that the count check in QueueEvents reflects only events
            // queued by this run.
            LandingScreenEventManager.ClearEvents();
            QuestUnlockTutorialTrigger = new QuestUnlockTutorialTrigger(UserService);
            QueueEvents();
        }

        private void QueueEvents()
        {
            if(TutorialManager.ShouldTrigger(QuestUnlockTutorialTrigger, LandingScreen))
            {
                QueueQuestUnlockTutorial();
            }

            // Quest tutorial 2 is not queued here. Only an event that keeps the top HUD
            // non-interactive ahead of it is queued.
            if(TutorialManager.ShouldTriggerQuestTutorial2())
            {
                QueueKeepHudDisabledForNextTutorialEvent();
            }

            QueueTutorialsFromComponents();

            if(StoreTutorialModel.ShouldShowLandingScreenStoreTutorial())
            {
                QueueStoreTutorial();
            }

            if(FeatureUnlockUtils.ShouldShowZombieHqUnlockSequence())
            {
                QueueZombieHqUnlock();
            }

            // The lower-priority events are added only when nothing above was queued. For example,
            // with the store tutorial due the queue holds one event, so no popups, scheduled event
            // or interstitial are queued on this run. QueueQuestPopups may add nothing, and the
            // two events after it are queued regardless.
            if(LandingScreenEventManager.GetQueuedEvents().Count == 0)
            {
                QueueQuestPopups();
                QueueScheduledEventDisplay();
                QueueDraperInterstitial();
            }
        }

        /// <summary>
        /// Collects the triggers on the landing screen's components and adds
        /// QuestUnlockTutorial3Trigger. Every trigger that TutorialManager reports as due is queued
        /// under OtherTutorials. Each one gets its own dismissal signal with no listeners, since
        /// nothing here reacts when these tutorials close.
        /// </summary>
        private void QueueTutorialsFromComponents()
        {
            List<TutorialTrigger> tutorialTriggers = GetTutorialTriggers();
            tutorialTriggers.Add(new QuestUnlockTutorial3Trigger(UserService));

            foreach (var tutorialTrigger in tutorialTriggers)
            {
                if(!TutorialManager.ShouldTrigger(tutorialTrigger, LandingScreen))
                {
                    continue;
                }
                    
                Signal throwAwaySignal = new Signal();
            
                QueueTutorial(
                    tutorialTrigger,
                    throwAwaySignal,
                    LandingScreenEventSortOrder.OtherTutorials);
            }
        }
            
        private List<TutorialTrigger> GetTutorialTriggers()
        {
            // If the landing screen is not on the screen grid, the caller ends up checking only
            // the quest unlock 3 trigger.
            ScreenRequest screenRequest =  ScreenLoader.GetScreenGrid().FindScreen(LandingScreen);

            if(screenRequest == null)
            {
                return new List<TutorialTrigger>();
            }

            // Searches the root object and its children; the adapter factory turns the components
            // found into triggers.
            TutorialTriggerComponent[] triggerComponents =
                screenRequest.RootGameObject.GetComponentsInChildren<TutorialTriggerComponent>();
            
            return TutorialTriggerAdapterFactory.GetAdpaterList(triggerComponents);
        }

        /// <summary>
        /// Wraps the trigger in a TutorialRequest for the landing screen and queues an event whose
        /// action calls RunAndRecordTutorial. The lambda captures the request, and nothing runs
        /// until the manager starts the event.
        /// </summary>
        private void QueueTutorial(TutorialTrigger tutorialTrigger, Signal throwAwaySignal, LandingScreenEventSortOrder sortOrder)
        {
            TutorialRequest tutorialRequest = new TutorialRequest
            {
                BaseScreenName = LandingScreen,
                TutorialTrigger = tutorialTrigger,
                OnTutorialDismissed = throwAwaySignal,
            };
            
            LandingScreenEvent tutorialEvent = new LandingScreenEvent
            {
                SortOrder = sortOrder,
                OnStartAction = () => TutorialManager.RunAndRecordTutorial(tutorialRequest)
            };

            LandingScreenEventManager.QueueEvent(tutorialEvent);
        }

        /// <summary>
        /// Unlike the component tutorials, this dismissal signal has OnQuestTutorialDismissed
        /// attached with AddOnce. The sync and the history clear therefore happen on the first
        /// dispatch only.
        /// </summary>
        private void QueueQuestUnlockTutorial()
        {
            Signal signal = new Signal();
            signal.AddOnce(OnQuestTutorialDismissed);

            QueueTutorial(QuestUnlockTutorialTrigger, signal, LandingScreenEventSortOrder.QuestUnlockTutorial);
        }

        /// <summary>
        /// The user-data sync level is requested before SyncData is called, so that the sync covers
        /// it. Quest record history is cleared afterwards.
        /// </summary>
        private void OnQuestTutorialDismissed()
        {
            // Force a server sync of the identity data.
            ServerSyncCoordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.IfDelta, null);
            ServerSyncCoordinator.SyncData();

            ClearQuestRecordHistorySignal.Dispatch();
        }

        private void QueueKeepHudDisabledForNextTutorialEvent()
        {
            LandingScreenEvent tutorialEvent = new LandingScreenEvent
            {
                SortOrder = LandingScreenEventSortOrder.KeepHudDisabled,
                OnStartAction = DisableTopHudInteraction
            };
            
            LandingScreenEventManager.QueueEvent(tutorialEvent);
        }
        
        private void QueueStoreTutorial()
        {
            LandingScreenEvent tutorialEvent = new LandingScreenEvent
            {
                SortOrder = LandingScreenEventSortOrder.StoreTutorial,
                OnStartAction = () =>
                {
                    DisableTopHudInteraction();
                    StoreTutorialScreenManager.ShowLandingScreenTutorial();
                }
            };
            
            LandingScreenEventManager.QueueEvent(tutorialEvent);
        }

        /// <summary>
        /// Like the store tutorial, this action makes the top HUD non-interactive before starting
        /// its own display. Here the display is ZombieHqUnlockSequenceStartSignal, which
        /// LandingScreenZombiesHqViewMediator handles by playing the unlock animation.
        /// </summary>
        private void QueueZombieHqUnlock()
        {
            LandingScreenEvent tutorialEvent = new LandingScreenEvent
            {
                SortOrder = LandingScreenEventSortOrder.ZombieHqUnlock,
                OnStartAction = () =>
                {
                    DisableTopHudInteraction();
                    UnlockZombieHqSignal.Dispatch();
                }
            };
            
            LandingScreenEventManager.QueueEvent(tutorialEvent);
        }

        /// <summary>
        /// Asks the coordinator to show the interstitial when ready, then applies the interactable
        /// top HUD config and enables the bottom HUD. It is the only event queued here that turns
        /// interaction back on.
        /// </summary>
        private void QueueDraperInterstitial()
        {
            LandingScreenEvent tutorialEvent = new LandingScreenEvent
            {
                SortOrder = LandingScreenEventSortOrder.DraperInterstitial,
                OnStartAction = () =>
                {
                    HeroesDraperInterstitialCoordinator.ShowWhenReady();
                    EnableTopHudInteraction();
                    EnableBottomHudInteraction();
                }
            };
            
            LandingScreenEventManager.QueueEvent(tutorialEvent);
        }

        /// <summary>
        /// Nothing is queued when QuestPopupQueue is empty. Otherwise the action queues popups for
        /// hero and non-hero quests from the condensed record history and clears that history. It
        /// then shows the queued popups with an empty completion callback.
        /// </summary>
        private void QueueQuestPopups()
        {
            if (QuestPopupQueue.IsEmpty())
            {
                return;
            }

            LandingScreenEvent questPopupsEvent = new LandingScreenEvent
            {
                SortOrder = LandingScreenEventSortOrder.QuestPopups,
                OnStartAction = () =>
                {
                    QueueQuestPopupsFromCondensedQuestRecordHistorySignal.Dispatch(
                        new QueuePopupsFromRecordHistoryParams
                        {
                            QueueHeroQuests = true,
                            QueueNonHeroQuests = true
                        });
                    ClearQuestRecordHistorySignal.Dispatch();
                    ShowQuestPopupsFromQueueSignal.Dispatch(() => {});
                }
            };

            LandingScreenEventManager.QueueEvent(questPopupsEvent);
        }

        private void QueueScheduledEventDisplay()
        {
            LandingScreenEvent generatorEvent = ScheduledEventLandingScreenEventGenerator.Generate();

            if(generatorEvent != null)
            {
                LandingScreenEventManager.QueueEvent(generatorEvent);
            }
        }

        /// <summary>
        /// Both top HUD configs come from the event manager, so these helpers only choose which one
        /// to apply.
        /// </summary>
        private void DisableTopHudInteraction()
        {
            ApplyTopHudConfigSignal.Dispatch(LandingScreenEventManager.NonInteractableTopHudConfig);
        }

        private void EnableTopHudInteraction()
        {
            ApplyTopHudConfigSignal.Dispatch(LandingScreenEventManager.InteractableTopHudConfig);
        }

        private void EnableBottomHudInteraction()
        {
            EnableBottomHudSignal.Dispatch();
        }
    }
}
