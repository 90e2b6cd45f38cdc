/*
 * Decides whether a tutorial trigger may run, and records it as seen. ShouldTrigger requires that
 * the trigger's seen limit allows it, that the screen has been viewed at least the trigger's
 * count, that the trigger's own condition holds, and that the match type is not PvP.
 * RunAndRecordTutorial dispatches ShowTutorialSignal and marks the tutorial tag both in the
 * in-memory session list and in the user's saved tags. The screen view counts it reads are written
 * by TutorialTriggerCommand.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using UnityEngine;

namespace BravoNor.Tutorial
{
    public class TutorialManager
    {
        /// <summary>
        /// In-memory only, so OncePerSession limits reset whenever a new manager instance is
        /// created.
        /// </summary>
        private readonly List<UserTag> SeenTagsThisSession = new List<UserTag>();

        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject] public ShowTutorialSignal ShowTutorialSignal { private get; set; }
        [Inject] public UserService UserService { private get; set; }
        [Inject] public MatchType MatchType { private get; set; }
        [Inject] public TutorialTriggerAdapterFactory TutorialTriggerAdapterFactory { private get; set; }

        /// <summary>
        /// The &amp;&amp; chain short-circuits, so trigger.ShouldTrigger is not evaluated once a
        /// seen limit or view count check has failed.
        /// </summary>
        public virtual bool ShouldTrigger(TutorialTrigger trigger, string screenRequestName)
        {
            return HasNoViewingRestrictions(trigger)
                   && HasSeenScreenEnoughTimes(trigger, screenRequestName)
                   && trigger.ShouldTrigger()
                   && !MatchType.IsPvp();
        }

        /// <summary>
        /// A tag value of 0 means the second quests tutorial has not been marked.
        /// </summary>
        public virtual bool ShouldTriggerQuestTutorial2()
        {
            return UserService.GetTagValue(UserTag.HasSeenQuestsTutorial2) == 0;
        }

        private bool HasNoViewingRestrictions(TutorialTrigger trigger)
        {
            // OncePerUser checks the saved user tag, OncePerSession checks the in-memory list, and
            // any other value throws.
            switch (trigger.GetSeenLimit())
            {
                case TutorialSeenLimit.OncePerUser:
                    return !SeenTutorial(trigger.GetTutorialTag());
                case TutorialSeenLimit.OncePerSession:
                    return !SeenTagsThisSession.Contains(trigger.GetTutorialTag());
                case TutorialSeenLimit.Unlimited:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private bool HasSeenScreenEnoughTimes(TutorialTrigger trigger, string screenRequestName)
        {
            var screenNames = LocalDataProvider.GetLocalData().ScreenViews;
            int screenViewCount;
            // TryGetValue leaves 0 for a screen that has never been recorded, so TriggerCount 0
            // always passes and TriggerCount 2 needs at least 2 recorded views.
            screenNames.TryGetValue(screenRequestName, out screenViewCount);
            return screenViewCount >= trigger.GetTriggerCount();
        }

        private bool SeenTutorial(UserTag tutorialTag)
        {
            return UserService.GetTagValue(tutorialTag) > 0;
        }

        /// <summary>
        /// The tag is recorded right after the dispatch, not when the tutorial is dismissed.
        /// </summary>
        public virtual void RunAndRecordTutorial(TutorialRequest tutorialRequest)
        {
            ShowTutorialSignal.Dispatch(tutorialRequest);
            TagTutorialSeen(tutorialRequest.TutorialTrigger.GetTutorialTag());
        }

        /// <summary>
        /// Unlike TutorialTriggerCommand, this reads components only on the given object and not
        /// its children, records no screen view, and runs every eligible trigger in component
        /// order, not just the first.
        /// </summary>
        public virtual void ManuallyRunTutorialsFromScreen(GameObject viewGameObject, string screenName)
        {
            var trigger = TutorialTriggerAdapterFactory.GetAdpaterList(viewGameObject.GetComponents<TutorialTriggerComponent>());
            foreach (var tutorialTriggerAdapter in trigger)
            {
                if (!ShouldTrigger(tutorialTriggerAdapter, screenName)) continue;

                var tutorialRequest = new TutorialRequest { BaseScreenName = screenName, TutorialTrigger = tutorialTriggerAdapter };
                RunAndRecordTutorial(tutorialRequest);
            }
        }

        /// <summary>
        /// A value of 1 makes SeenTutorial return true for this tag from now on, and Save persists
        /// it.
        /// </summary>
        private void TagTutorialSeen(UserTag tutorialTag)
        {
            SeenTagsThisSession.Add(tutorialTag);
            UserService.Tag(tutorialTag, 1);
            UserService.Save();
        }
    }
}
