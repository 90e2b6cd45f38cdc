/*
 * Animated dialog whose Show and Hide set an active flag and the animator's IsActive bool. Open
 * and close sounds play only when the state actually changes. Close clicks are forwarded only
 * while the dialog is active. When the animator leaves its exit state, OnComplete is dispatched
 * one frame later. Awake caches the Animator, the listener and the SoundManager, so it must run
 * before any of these methods.
 */
using BravoNor.Common;
using strange.extensions.signal.impl;
using System.Collections;
using TMPro;
using UnityEngine;

namespace BravoNor.Matchmaking
{
	public class GameDialogView : MonoBehaviour
	{
		public TextMeshProUGUI Label;
		
		public readonly Signal OnCloseClicked = new Signal();
		public readonly Signal OnComplete = new Signal();

        public float TransitionDelay = 0.3f;
		
        private Animator Animator;
		private StateMachineBehaviourListener AnimatorListener;
		private SoundManager SoundManager;

		private bool IsActive;
		
        public void Awake()
        {
			SoundManager = SoundManager.GetInstance();
            Animator = GetComponent<Animator>();
			AnimatorSyncer.SyncAnimator(Animator);
			AnimatorListener = GetComponent<StateMachineBehaviourListener>();
			AnimatorListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleOutroComplete);
		}

		public void Show()
		{
			if (!IsActive)
			{
				SoundManager.GenericSoundEvent("Play_UI_PVP_DialogBox_Open", gameObject);
                SetIsActive(true);
			}
		}

        public void Show(float delay)
        {
            // Hide stops all coroutines, so it cancels a delayed show that is still waiting, as
            // well as an OnComplete still waiting for its frame.
            StartCoroutine(WaitAndShow(delay));
        }

        /// <summary>
        /// Show ignores calls while the dialog is already active, so a delayed show that follows an
        /// immediate one does nothing.
        /// </summary>
        IEnumerator WaitAndShow(float delay)
        {
            yield return new WaitForSeconds(delay);
            Show();
        }

		public void HandleCloseClick()
		{
			if (IsActive)
			{
				OnCloseClicked.Dispatch();
			}
		}

		public void SetText(string text)
		{
			Label.text = text;
		}
		
		public void Hide()
		{
			if (IsActive)
			{
				SoundManager.GenericSoundEvent("Play_UI_PVP_DialogBox_Close", gameObject);
				SetIsActive(false);
			}
			StopAllCoroutines();
		}

		private void HandleOutroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
		{
			StartCoroutine(SendCompleteNotification());
		}
		
		private IEnumerator SendCompleteNotification()
		{
			yield return null;
			OnComplete.Dispatch();
		}

		private void SetIsActive(bool isActive)
		{
			IsActive = isActive;
			Animator.SetBool(AnimatorParameters.IsActiveBool.Id, IsActive);
		}
	}
}
