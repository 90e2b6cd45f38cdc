/*
 * Turns finished taps on the board into BoardTappedSignal dispatches that carry the world tap
 * position. A tap is dropped while the screen input blocker signal last reported the blocker as
 * up. Both listeners are attached in OnRegister and detached in OnRemove.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using TouchScript.Gestures;
using UnityEngine;

namespace BravoNor.Game
{
    public class BoardViewMediator : Mediator
    {
        /// <summary>
        /// Last value sent by EnableScreenInputBlockerSignal; false until the first dispatch.
        /// </summary>
        bool IsScreenBlockerUp;

        [Inject]
        public BoardViewComponent View { protected get; set; }
        [Inject]
        public BoardTappedSignal TapSignal { protected get; set; }
        [Inject]
        public EnableScreenInputBlockerSignal EnableScreenInputBlockerSignal { protected get; set; }

        public override void OnRegister()
        {
            View.TapGesture.StateChanged += HandleBoardTapped;
            EnableScreenInputBlockerSignal.AddListener(SetIsScreenBlockerUp);
        }

        public override void OnRemove()
        {
            View.TapGesture.StateChanged -= HandleBoardTapped;
            EnableScreenInputBlockerSignal.RemoveListener(SetIsScreenBlockerUp);
        }

        void HandleBoardTapped(object sender, GestureStateChangeEventArgs args)
        {
            // Only the Ended state counts, so one completed tap dispatches once rather than once
            // per gesture state change.
            if (args.State == Gesture.GestureState.Ended && !IsScreenBlockerUp)
            {
                Vector3 tapPosition = View.GetTapPosition();
                TapSignal.Dispatch (tapPosition);
            }
        }

        void SetIsScreenBlockerUp(bool blockerEnabled)
        {
            IsScreenBlockerUp = blockerEnabled;
        }
    }
}
