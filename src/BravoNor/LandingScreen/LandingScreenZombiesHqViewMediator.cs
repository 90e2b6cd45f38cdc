/*
 * Drives the zombie headquarters on the landing screen. On registration it wires the view and app
 * signals, fills the unlock text and shows the headquarters as locked or unlocked. The zombie
 * unlock event from QueueLandingScreenEventsCommand dispatches ZombieHqUnlockSequenceStartSignal;
 * this mediator then blocks input and plays the unlock animation. The view's UnlockCompleteSignal
 * later lifts the top HUD override and reports the sequence as shown. Clicks open the headquarters
 * only while it is visibly unlocked.
 */
using BravoNor.Common;

using BravoNor.Quests;
using BravoNor.Utilities;
using BravoNor.UI;
using BravoNor.Engine;
using BravoNor.CopernicusEvents;
using strange.extensions.mediation.impl;


namespace BravoNor.LandingScreen
{
    public class LandingScreenZombiesHqViewMediator : Mediator
    {
        [Inject]
        public LandingScreenZombiesHqView View { private get; set; }

        [Inject]
        public ShowZombieHeadQuartersSignal ShowZombieHeadQuartersSignal { private get; set; }

        [Inject]
        public ZombieHqUnlockSequenceStartSignal ZombieHqUnlockSequenceStartSignal { private get; set; }

        [Inject]
        public ZombieHqUnlockSequenceShownSignal ZombieHqUnlockSequenceShownSignal { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public OverrideTopHudConfigSignal OverrideTopHudConfigSignal { private get; set; }

        [Inject]
        public RemoveOverrideTopHudConfigSignal RemoveOverrideTopHudConfigSignal { private get; set; }
        
        [Inject]
        public UIBehaviorTransitionStartSignal TransitionStartSignal { private get; set; }

        public override void OnRegister()
        {
            View.ButtonClickedSignal.AddListener(HandleButtonClicked);
            View.UnlockCompleteSignal.AddListener(HandleUnlockComplete);

            ZombieHqUnlockSequenceStartSignal.AddListener(StartZombieHqSequence);

            base.OnRegister();
            SetInitialState();
        }

        private void StartZombieHqSequence()
        {
            DisableInputForAnimation();
            View.ShowZombieHqUnlockSequence();
        }

        /// <summary>
        /// Overrides the top HUD so all its elements stay shown but interaction is disallowed. It
        /// also disables interaction on the top screen, so taps during the animation reach neither.
        /// </summary>
        private void DisableInputForAnimation()
        {
            TopHudConfig topHudConfig = new TopHudConfig 
            {
                DisallowInteraction = true,
                ShowChatIcon = true,
                ShowGemCount =  true,
                ShowQuestsMarker = true,
                ShowSettingsButton = true,
                ShowFreeGemsButton = true,
            };

            OverrideTopHudConfigSignal.Dispatch(topHudConfig);
            ScreenLoader.DisableInteractionOnTopScreen();
        }

        private void SetInitialState()
        {
            UpdateUnlockText();

            if (IsVisiblyUnlocked())
            {
                View.ShowAsUnlocked();
            }
            else
            {
                View.ShowAsLocked();
            }
        }

        /// <summary>
        /// The headquarters counts as unlocked only once its unlock sequence is no longer pending.
        /// An unlocked headquarters whose sequence has not yet played still shows as locked and
        /// ignores clicks.
        /// </summary>
        private bool IsVisiblyUnlocked()
        {
            return !FeatureUnlockUtils.ShouldShowZombieHqUnlockSequence()
                && FeatureUnlockUtils.IsZombieHqUnlocked();
        }

        /// <summary>
        /// The top HUD override set by DisableInputForAnimation is removed first.
        /// ZombieHqUnlockSequenceShownSignal then reports that the sequence has played.
        /// </summary>
        private void HandleUnlockComplete()
        {
            RemoveOverrideTopHudConfigSignal.Dispatch();
            ZombieHqUnlockSequenceShownSignal.Dispatch();
        }

        public override void OnRemove()
        {
            View.ButtonClickedSignal.RemoveListener(HandleButtonClicked);
            View.UnlockCompleteSignal.RemoveListener(HandleUnlockComplete);

            ZombieHqUnlockSequenceStartSignal.RemoveListener(StartZombieHqSequence);

            base.OnRemove();
        }

        private void HandleButtonClicked()
        {
            if (IsVisiblyUnlocked())
            {
                TransitionStartSignal.Dispatch(
                    UIBehaviorTransitionTrackerScreen.LandingScreen, FactionType.Zombies.ToString());

                ShowZombieHeadQuartersSignal.Dispatch();
            }
        }

        /// <summary>
        /// A count of 3 formats the translated LANDING_ZOMBIE_HQ_UNLOCK_TEXT pattern with 3 as its
        /// argument. A count of zero or less clears the text instead.
        /// </summary>
        private void UpdateUnlockText()
        {
            int numberMissionsRemaining = FeatureUnlockUtils.GetZombieHqUnlockCount();

            if (numberMissionsRemaining <= 0)
            {
                View.UpdateUnlockText(string.Empty);
                return;
            }

            string titleText = string.Format(
                LocalizationMapper.TranslateString("LANDING_ZOMBIE_HQ_UNLOCK_TEXT"),
                numberMissionsRemaining);

            View.UpdateUnlockText(titleText);
        }
    }
}
