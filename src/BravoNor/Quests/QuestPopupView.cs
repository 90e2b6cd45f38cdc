/*
 * Drives one quest popup from its animator. SetPopupType picks the first matching entry from
 * PopupTypeList and applies its button sound, animator controller and title key. A presentation
 * controller can then be stored and later run. Awake hides the object, and Play shows it and fires
 * the play trigger. Animator states tagged WaitForInput and Complete raise WaitForInputSignal and
 * CompleteSignal through the listener that Start registers. OnInput only dispatches InputSignal,
 * while Continue fires the animator's input trigger.
 */
using BravoNor.Quests.HeroQuest;
using System;
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
	[RequireComponent(typeof(StateMachineBehaviourListener))]
	[RequireComponent(typeof(Animator))]
	public class QuestPopupView : View
	{
		[SerializeField]
		public Transform PanelHolder;
		[SerializeField]
		public Transform HeroQuestPanelHolder;
		[SerializeField]
		public Image RewardImage;
		[SerializeField]
		public LocalizedTextSetter TitleLabel;
		[SerializeField] 
		public AudioEventOnButtonClick AudioEventOnButton;

		[SerializeField] 
		public QuestPopupTypeViewArg[] PopupTypeList;
		[SerializeField] 
		public string ProgressBarStartSound;

		[NonSerialized]
		public QuestPanelView Panel;
		[NonSerialized]
		public HeroQuest.HeroQuestPanelView HeroQuestPanel;
		[NonSerialized]
		public bool TapToContinue;
		[NonSerialized]
		public bool IsCompletion;

		public readonly Signal CompleteSignal = new Signal();
		public readonly Signal WaitForInputSignal = new Signal();
		public readonly Signal InputSignal = new Signal();
		public readonly Signal ProgressAnimationStartedSignal = new Signal();

		/// <summary>
		/// Play and Continue set these triggers by Id, so every animator controller loaded per
		/// popup type needs parameters with these names.
		/// </summary>
		readonly AnimationParameter PlayTriggerParameter = new AnimationParameter {Name = "Play_Trigger"};
		readonly AnimationParameter InputTriggerParameter = new AnimationParameter {Name = "Input_Trigger"};

		/// <summary>
		/// Null until SetPopupType finds a matching entry; the dismissal getters read it directly.
		/// </summary>
		QuestPopupTypeViewArg ViewArg;
		QuestPanelProgressAndRewardPresentationController PresentationController;
		Animator Animator;
		StateMachineBehaviourListener StateChangeListener;

		/// <summary>
		/// If no entry matches the type, ViewArg stays null, the animator and title keep their
		/// prefab values, and GetAutoDismissTime and AllowEarlyDismissal then throw.
		/// </summary>
		public void SetPopupType(QuestPopupTypeViewArg.QuestPopupType type, ResourceLoader resourceLoader)
		{
			ViewArg = FindArg(type);
			if (ViewArg == null)
			{
				return;
			}

			AudioEventOnButton.ButtonClickEvent = ViewArg.ButtonAudioEvent;
			// The matched entry's controller replaces the prefab's animator controller, so the
			// play and input triggers drive the states for this popup type.
			RuntimeAnimatorController runtimeAnimatorController =
				resourceLoader.LoadResource<RuntimeAnimatorController>(ViewArg.AnimationControllerPath);
			SetRuntimeAnimator(runtimeAnimatorController);
			TitleLabel.SetKey(ViewArg.HeaderTitle);
		}

		public void SetPresentationController(QuestPanelProgressAndRewardPresentationController presentationController)
		{
			PresentationController = presentationController;
		}

		/// <summary>
		/// Without a controller, completion runs at once so the dismiss timer still starts.
		/// </summary>
		public void RunPresentationController(Action onCompletion)
		{
			if (PresentationController != null)
			{
				PresentationController.StartPresentation(onCompletion);
			}
			else
			{
				onCompletion();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			// RequireComponent keeps both components on this object, so these lookups find them.
			Animator = GetComponent<Animator>();
			StateChangeListener = GetComponent<StateMachineBehaviourListener>();
			// The popup starts hidden, and Play makes it visible.
			if (transform != null)
			{
				transform.gameObject.SetActive(false);
			}
		}

		protected override void Start()
		{
			base.Start();
			// Animator states tagged WaitForInput and Complete raise the matching signals.
			StateChangeListener.SetAnimator(Animator);
			// Registration needs the Animator cached in Awake, which runs before Start.
			StateChangeListener.RegisterEnterAction(AnimatorTags.WaitForInput.Id, OnWaitForInput);
			StateChangeListener.RegisterEnterAction(AnimatorTags.Complete.Id, OnComplete);
		}

		public float GetAutoDismissTime()
		{
			return ViewArg.AutoDismissTime;
		}

		public bool AllowEarlyDismissal()
		{
			return ViewArg.AllowEarlyDismissal;
		}

		public void SetRuntimeAnimator(RuntimeAnimatorController runtimeAnimatorController)
		{
			Animator.runtimeAnimatorController = runtimeAnimatorController;
		}

		public void Play()
		{
			// Activation comes first because Awake left the object inactive, and its Animator only
			// runs while the object is active.
			if (transform != null)
			{
				transform.gameObject.SetActive(true);
			}
			Animator.SetTrigger(PlayTriggerParameter.Id);
		}

		public void Continue()
		{
			// This moves the animation on from the waiting state; it does not dispatch
			// InputSignal.
			Animator.SetTrigger(InputTriggerParameter.Id);
		}

		public void OnInput()
		{
			// Only reaches current listeners and does not advance the animator; a caller that also
			// wants the animation to move on must call Continue.
			InputSignal.Dispatch();
		}

		void OnWaitForInput(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
		{
			WaitForInputSignal.Dispatch();
		}

		void OnComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
		{
			CompleteSignal.Dispatch();
		}

		QuestPopupTypeViewArg FindArg(QuestPopupTypeViewArg.QuestPopupType type)
		{
			// The first entry matching the type wins, and null entries are skipped.
			for (int i = 0; i < PopupTypeList.Length; i++)
			{
				var arg = PopupTypeList[i];
				if (arg == null || arg.Type != type)
				{
					continue;
				}
				return arg;
			}
			return null;
		}
	}
}
