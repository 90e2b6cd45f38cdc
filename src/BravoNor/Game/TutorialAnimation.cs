/*
 * Effect animation that shows a tutorial prefab under the context root and completes when the
 * prefab signals it is done. Whenever the view asks to wait for input, the animation registers for
 * the next input start. On that first input it removes the handler and advances the view one step.
 * A missing prefab is logged and completes the animation at once.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
	public class TutorialAnimation : EffectAnimation
	{
		public string PrefabPath;

		private bool IsComplete;
		private TutorialView View;

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject RootView { private get; set; }

		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }

		[Inject]
		public InputNotifier InputNotifier { private get; set; }

		[Inject]
		public ObjectLifecycleManager DestroyerOfObjects { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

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
			View = ResourceInstantiator.InstantiatePrefab<TutorialView>(PrefabPath, RootView);
			if (null == View)
			{
				Logger.LogError("GAME", "No tutorial prefab at " + PrefabPath);
				Complete();
				return;
			}

			View.WaitForInputSignal.AddListener(HandleWaitForInput);
			View.CompleteSignal.AddListener(HandleViewComplete);
		}

		/// <summary>
		/// The view is destroyed and IsComplete set before the dispatch, so listeners see a
		/// finished animation with no view left.
		/// </summary>
		private void Complete()
		{
			IsComplete = true;
			DestroyView();
			CompleteSignal.Dispatch(this);
		}

		private void DestroyView()
		{
			if (null != View)
			{
				DestroyerOfObjects.Destroy(View.GetGameObject());
			}
		}

		private void HandleWaitForInput()
		{
			InputNotifier.AddInputStartHandler(HandleInputReceived);
		}

		private void HandleInputReceived()
		{
			// The handler removes itself, so each wait step advances on exactly one input.
			InputNotifier.RemoveInputStartHandler(HandleInputReceived);
			View.ShowNextStep();
		}

		private void HandleViewComplete()
		{
			Complete();
		}
	}
}
