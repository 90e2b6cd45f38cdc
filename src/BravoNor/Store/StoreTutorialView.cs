/*
 * Tutorial overlay shown inside the store: a scrim moved to sit over the tutorial offer, a message
 * list for the mediator to run, and an animator driven by enter and exit triggers.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Store
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(MessageList))]
    public class StoreTutorialView : View
    {
        public const string PREFAB_PATH = "Prefabs/FTUE/StoreTutorial";

        public GameObject Scrim;

        private MessageList MessageList;
        private Animator Animator;

        /// <summary>
        /// Components are cached before base.Awake, so they are ready when the mediator is
        /// registered.
        /// </summary>
        protected override void Awake()
        {
            MessageList = GetComponent<MessageList>();
            Animator = GetComponent<Animator>();
            base.Awake();
        }

        public MessageList GetMessageList()
        {
            return MessageList;
        }

        /// <summary>
        /// Shifts the scrim down 200 units per slot from its prefab position. Example: index 3
        /// lowers anchoredPosition.y by 600. Index 0 or below leaves it unchanged. The shift is
        /// relative to the current position, so a second call moves it again.
        /// </summary>
        public void SetScrimToPositionInStore(int index)
        {
            if (index > 0)
            {
                //store tutorial starts with the first slot position of first group that is 0
                var scrimRT = Scrim.GetComponent<RectTransform>();
                var position = scrimRT.anchoredPosition;
                position.y -= (index * 200);
                scrimRT.anchoredPosition = position;
            }
        }

        public void Show()
        {
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }
        public void Hide()
        {
            Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
        }
    }
}
