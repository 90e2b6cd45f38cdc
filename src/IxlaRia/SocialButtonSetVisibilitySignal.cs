/*
 * Declares the social button visibility signal, which carries SocialViewVisibilityParams, and its
 * command, which turns Hide and Show requests into SocialButtonController calls.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialButtonSetVisibilitySignal : Signal<SocialViewVisibilityParams>
    {
    }

    public class SocialButtonSetVisibilityCommand : Command
    {
        [Inject]
        public SocialButtonController SocialButtonController { get; set; }

        [Inject]
        public SocialViewVisibilityParams Params { get; set; }

        public override void Execute()
        {
            // Only Hide and Show change anything here; Toggle and any other action leave the
            // button as it is.
            switch (Params.Action)
            {
                case SocialViewLayerAction.Hide:
                    SocialButtonController.HideSocialButton();
                    break;
                case SocialViewLayerAction.Show:
                    SocialButtonController.ShowSocialButton();
                    break;
                default: //Toggle is handled by FriendScreenSetVisibility
                    break;
            }
        }
    }
}
