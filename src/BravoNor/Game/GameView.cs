/*
 * Root game view that moves the board and loose board elements under its own transform, registers
 * them with the Strange context, and triggers player and lane data assignment. Each frame it pumps
 * the effect animation queue and the input state holder. The mediator calls ReparentBoards and
 * AssignViewData, and destruction cancels running effect animations.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using BravoNor.Common;

namespace BravoNor.Game
{
	public class GameView : View
	{
		[Inject(ContextKeys.CONTEXT)]
		public IContext Context { private get; set; }
		[Inject]
		public LaneDataAssigner LaneDataAssigner { private get; set; }
		[Inject]
		public PlayerDataAssigner PlayerDataAssigner { private get; set; }
		[Inject]
		public EffectAnimationQueue EffectAnimationQueue { private get; set; }
		[Inject]
		public GameInputStateHolder GameInputStateHolder { private get; set; }

		public void ReparentBoards()
		{
			ReparentBoard();
			ReparentBoardElements();
		}

		private void ReparentBoard()
		{
			// FindObjectOfType yields null when no active board exists, and this step is then
			// skipped.
			var boardView = FindObjectOfType<BoardViewComponent>();
			if (boardView != null) 
			{
				boardView.transform.parent = transform;
				// AddView lets the context mediate the moved view and inject into it.
				Context.AddView(boardView);
			}
		}

		private void ReparentBoardElements()
		{
			var boardElements = FindObjectsOfType<BoardElement>();
			foreach (var element in boardElements) 
			{
				element.transform.parent = transform;
				Context.AddView(element);
			}
		}

		public void AssignViewData()
		{
			PlayerDataAssigner.AssignPlayerData();
			LaneDataAssigner.AssignLaneData();
		}
		
		public void Update()
		{
			EffectAnimationQueue.Update();
			GameInputStateHolder.Update ();
		}

		protected override void OnDestroy()
		{
			EffectAnimationQueue.CancelAllRunningAnimations();
			base.OnDestroy();
		}
	}
}
