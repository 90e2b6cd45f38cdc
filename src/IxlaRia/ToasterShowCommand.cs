/*
 * Runs when ToasterShowSignal fires, with the chat event and friend record injected from its
 * payload, and shows a toast only if the player's presence allows chat toasts.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class ToasterShowCommand : Command
    {
        //Dependency
        [Inject]
        public ChatEventRecord ChatEventRecord { get; set; }

        [Inject]
        public FriendRecord FriendRecord { get; set; }

        [Inject]
        public ToasterController ToasterController { get; set; }

        [Inject]
        public IxlaRiaUser IxlaRiaUser { get; set; }

        public override void Execute()
        {
        	if (IxlaRiaUser.PlayerPresence.CanChatToast)
        	{
            	ToasterController.ShowToasterView(ChatEventRecord, FriendRecord);
        	}
        }
    }
}
