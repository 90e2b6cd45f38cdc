/*
 * Arena panel view that reports clicks through ButtonClickedSignal and shows unlock text and rank
 * data. It switches between the locked and unlocked looks by firing animator triggers.
 */
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

using TMPro;

namespace BravoNor.LandingScreen
{
    public class LandingScreenArenaView : View
    {
        public TextMeshProUGUI UnlockText;
        public PvpRankWidgetView PvpRankWidgetView;

        private Animator Animator;
        public Signal ButtonClickedSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();

            // The Animator is fetched from the same game object in Awake. ShowAsUnlocked and
            // ShowAsLocked therefore need an Animator component there and must run after Awake.
            Animator = GetComponent<Animator>();
        }

        public void HandleButtonClicked()
        {
            ButtonClickedSignal.Dispatch();
        }

        public void UpdateUnlockText(string text)
        {
            UnlockText.text = text;
        }

        public void ShowAsUnlocked()
        {
            // Uses the precomputed parameter id from AnimatorParameters rather than the trigger's
            // name string.
            Animator.SetTrigger(AnimatorParameters.UnlockedTrigger.Id);
        }

        public void ShowAsLocked()
        {
            Animator.SetTrigger(AnimatorParameters.LockedTrigger.Id);
        }

        public void SetRankData(PvpRankProfileData profileData)
        {
            PvpRankWidgetView.SetData(profileData);
        }
    }
}
