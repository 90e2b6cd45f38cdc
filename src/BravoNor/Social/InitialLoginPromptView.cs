/*
 * Turns DoLogin and DoPlay calls into signals for InitialLoginPromptMediator. SetButtonVisibility
 * toggles the whole button holder and does nothing if none is assigned.
 * WaitForConflictDetectionTime is the limit the mediator's Update compares against.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Common;

namespace BravoNor.Social
{
    public class InitialLoginPromptView : ScreenView<Action>
    {
        [NonSerialized]
        public Signal OnLoginTappedSignal = new Signal();

        public Signal OnPlayTappedSignal = new Signal();

        public GameObject RootButtonHolder;
        public float WaitForConflictDetectionTime;

        public void DoLogin()
        {
            OnLoginTappedSignal.Dispatch();
        }

        public void DoPlay()
        {
            OnPlayTappedSignal.Dispatch();
        }

        public void SetButtonVisibility(bool isVisible)
        {
            if (RootButtonHolder != null)
                RootButtonHolder.SetActive(isVisible);
        }
    }
}
