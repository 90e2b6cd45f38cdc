/*
 * Holds a friend entry's parts and swaps its chat icon between active and inactive sprites;
 * setting overrideSprite leaves the Image's own sprite unchanged.
 */
namespace BravoNor.Social
{
	using BravoNor.Common;
	using BravoNor.Game;
	using BravoNor.PVP;
	using UnityEngine;
	using UnityEngine.UI;
	using TMPro;
	using strange.extensions.mediation.impl;


	public class HeroesFriendEntryView : View
	{
		public IxlaRia.FriendEntryView IxlaRiaFriendEntryView;
		public PvpProfileInstantiatingView PlayerProfileView;

		[Header("Chat Icons")]
		public Image    ChatIcon;
		public Sprite   ActiveChatIcon;
		public Sprite   InactiveChatIcon;

        public void SetActiveChat(bool isActive)
        {
            ChatIcon.overrideSprite = isActive ? ActiveChatIcon : InactiveChatIcon;
        }
    }
}
