/*
 * Plays a sequence of scrim prefabs one after another as a single effect animation. PreloadPrefab
 * must run before start: it instantiates each path under Prefabs/ beneath the context view,
 * logging and skipping any that fail. OnStarted takes scrims from the front of the list, each
 * driven by its Animator through a StateMachineBehaviourListener. Entering the wait-for-input
 * state makes the next input start fire the Next trigger; entering the complete state destroys the
 * scrim and starts the next. IsCompleted turns true after the last scrim, while CanYield is always
 * false.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
	public class ScrimChainAnimation : EffectAnimation
	{
		/// <summary>
		/// Prefix joined to each ScrimAssetPaths entry to form the resource path.
		/// </summary>
		private const string SCRIM_PREFAB_PATH = "Prefabs/";

	    public List<string> ScrimAssetPaths = new List<string>();

	    private readonly List<GameObject> ScrimObjects = new List<GameObject>();
		private bool IsComplete;

		private GameObject ActiveScrim;

		private Animator Animator;
		private StateMachineBehaviourListener AnimatorListener;
		
		[Inject]
		public ObjectLifecycleManager ObjectLifecycleManager { private get; set; }

		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }

		[Inject]
		public InputNotifier InputNotifier { private get; set; }

		[Inject]
		public ChannelLogger Logger {private get; set;}

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject ContextView { private get; set; }

		public virtual void PreloadPrefab()
	    {
		    foreach (var assetPath in ScrimAssetPaths)
			{
				// Instantiated here, so the objects already exist under ContextView when the chain
				// starts.
				GameObject scrimObject = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(SCRIM_PREFAB_PATH + assetPath, ContextView);
				if (scrimObject == null)
				{
					Logger.LogError("GAME", "Missing Scrim Prefab: Prefabs/" + assetPath);
				    continue;
				}
				
				ScrimObjects.Add(scrimObject);
			}
	    }

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return false;
		}

		protected override void OnStarted()
		{
			ActivateNextScrim();
		}
		
		private void ActivateNextScrim()
		{
			// An empty list, including one whose prefabs all failed to load, completes the chain
			// at once.
			if (ScrimObjects.Count > 0)
			{
				ActiveScrim = ScrimObjects[0];
				ScrimObjects.RemoveAt(0);
				StartAnimation();
			}
			else
			{
				HandleChainComplete();
			}
		}

		private void StartAnimation()
		{
			Animator = ActiveScrim.GetComponent<Animator>();
			AnimatorListener = ActiveScrim.GetComponent<StateMachineBehaviourListener>();
			AnimatorListener.SetAnimator(Animator);
			// Both enter handlers are registered before the Enter trigger is set.
			AnimatorListener.RegisterEnterAction(AnimatorTags.Complete.Id, HandleScrimComplete);
			AnimatorListener.RegisterEnterAction(AnimatorTags.WaitForInput.Id, HandleEnteredWaitForInputState);
			Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
		}

		private void HandleWaitForInput()
		{
			InputNotifier.AddInputStartHandler(HandleInputReceived);
		}

		private void HandleInputReceived()
		{
			// The input handler removes itself before advancing the animator, so each wait state
			// consumes exactly one input.
			InputNotifier.RemoveInputStartHandler(HandleInputReceived);
			Animator.SetTrigger(AnimatorParameters.NextTrigger.Id);
		}

		private void HandleEnteredWaitForInputState(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
		{
			HandleWaitForInput();
		}

		private void HandleScrimComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
		{
			AnimatorListener.UnRegisterEnterAction(AnimatorStates.HiddenState.Id, HandleScrimComplete);
			// The finished scrim is destroyed before the next is activated, so only one scrim is
			// active at a time.
			ObjectLifecycleManager.Destroy(ActiveScrim);

			ActivateNextScrim();
		}

		private void HandleChainComplete()
		{
			IsComplete = true;
		}
	}
}
