/*
 * Drives the intro screen's animator using parameter names set in the inspector: setup sets the
 * intro-animation bool and fires the enter trigger through the AnimationUtils safe helpers, and
 * closing fires the exit trigger and then signals the mediator to pop the screen.
 */
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.PVP
{
    public class PvpIntroScreenView : View
    {
        public Animator Animator;
        public string EnterTrigger;
        public string ExitTrigger;
        public string PlayIntroAnimationKey;

        public Signal OnCloseButtonPressedSignal = new Signal();

        public void SetPlayIntroAnimation(bool playIntroAnimation)
        {
            Debug.Log("*** Setting play intro animation to " + playIntroAnimation);
            AnimationUtils.SafeSetBool(Animator, PlayIntroAnimationKey, playIntroAnimation);
            AnimationUtils.SafeSetTrigger(Animator, EnterTrigger);
        }

        public void CloseScreen()
        {
            Animator.SetTrigger(ExitTrigger);
            OnCloseButtonPressedSignal.Dispatch();
        }
    }
}
