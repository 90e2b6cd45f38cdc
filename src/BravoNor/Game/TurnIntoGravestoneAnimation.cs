/*
 * Effect animation that turns a card on the board into its face-down gravestone form in one step.
 * On start it clears the card's visual effects, refreshes the frame from CardState, flips the card
 * face down with a new view state, and completes immediately.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
	public class TurnIntoGravestoneAnimation : EffectAnimation, CardViewProvider
	{
		private const float MINIMUM_DISTANCE_BEFORE_SNAPPING = 1f;
		private const float ANIMATION_SPEED = 0.08f;
		private const float SHOW_TOOL_TIP_TIME = 1;

		public int CardId;
		public EntityState CardState;

		public CardView CardView { get; private set; }

		private bool IsComplete;

		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }

		[Inject]
		public CardViewStateFactory ViewStateFactory { private get; set; }

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return IsComplete;
		}

		protected override void OnStarted()
		{
			CardViewState viewState = ViewStateFactory.Create(true, LaneType.None);
			CardView = EntityViewMapper.GetViewObject<CardView>(CardId);
			CardView.GetVisualEffectManager().DestroyAll();
			CardView.GetFrame().SetDataFromState(CardState);
			CardView.TurnFaceDownOnBoard(viewState);
			// IsComplete is set before the dispatch, so listeners already see IsCompleted and
			// CanYield return true.
			IsComplete = true;
			CompleteSignal.Dispatch(this);
		}
	}
}
