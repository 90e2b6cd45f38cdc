/*
 * Unity view for the landing-screen store tutorial that exposes the MessageList on its GameObject.
 * RequireComponent makes Unity add a MessageList when this view is added.
 */
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Store
{
    [RequireComponent(typeof(MessageList))]
    public class LandingScreenStoreTutorialView : View
    {
        public const string PREFAB_PATH = "Prefabs/FTUE/LandingScreenStoreTutorial";
        public const string CRAZY_DAVE_PREFAB_PATH = "Prefabs/FTUE/CrazyDaveLandingScreenStoreTutorial";
        private MessageList MessageList;

        protected override void Awake()
        {
            MessageList = GetComponent<MessageList>();
            base.Awake();
        }

        public MessageList GetMessageList()
        {
            return MessageList;
        }
    }
}
