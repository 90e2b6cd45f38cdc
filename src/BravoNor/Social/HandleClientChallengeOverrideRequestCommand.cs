/*
 * A command given a callback. It invokes the callback to block an incoming challenge only while a
 * screen transition is active. Otherwise the callback is left uncalled.
 */
using System;
using BravoNor.Common;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class HandleClientChallengeOverrideRequestCommand : Command
    {
        [Inject]
        public Action CallThisIfYouWantToBlockTheChallenge { private get; set; }
        
        [Inject]
        public ScreenTransitionQueue ScreenTransitionQueue { private get; set; }

        public override void Execute()
        {
            if (ScreenTransitionQueue.IsTransitionActive())
            {
                CallThisIfYouWantToBlockTheChallenge.Invoke();
            }
        }
    }
}
