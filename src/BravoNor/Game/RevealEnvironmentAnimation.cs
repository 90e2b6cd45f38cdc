/*
 * Animation that reveals an environment card onto a lane. On start it finds the card and lane
 * views, removes the card from the hand, clears the lane's environment, and plays the card to the
 * board. It then starts a destroy animation for any environment the card overwrites, without
 * waiting for it. After PLAY_TO_BOARD_TIME (0.2 seconds) it either deletes a cancelled-out card or
 * moves the card to the lane's environment position and makes it the lane's active environment;
 * both paths then complete.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
	public class RevealEnvironmentAnimation : EffectAnimation
	{
		private const float PLAY_TO_BOARD_TIME = 0.2f;
		private const float TURN_INTO_LANE_TIME = 0.2f;
	
		public RevealEnvironmentParameters Parameters;

		[Inject] public EntityViewMapper ViewMap { private get; set; }
		[Inject] public TweenFactory TweenFactory { private get; set; }
		[Inject] public EffectAnimationFactory AnimationFactory { private get; set; }
		[Inject] public CardViewDeleter CardDeleter { private get; set; }
	
		private CardView Card;
		private LaneViewController Lane;

		private bool IsComplete;

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			// Yields once started, so later animations may run during the 0.2-second delay;
			// IsCompleted turns true only after the final step.
			return IsStarted;
		}

		protected override void OnStarted()
		{
			Card = ViewMap.GetViewObject<CardView>(Parameters.CardId);
			Lane = ViewMap.GetViewObject<LaneViewController>(Parameters.TargetId);

			PlayCardToBoard();
			DestroyOverwrittenEnvironment();

			TweenFactory.DelayedCall(PLAY_TO_BOARD_TIME, HandleReadyToTurnIntoLane);
		}

		private void PlayCardToBoard()
		{
			HandView hand = ViewMap.GetViewObject<HandView>(Parameters.HandId);
			hand.RemoveFromHand(Card);

			// The lane has no environment while the card is in flight.
			Lane.ActiveEnvironment = null;

			Card.HandlePlayedToBoard(new CardViewState(LaneType.None, false, false));
		}

		private void DestroyOverwrittenEnvironment()
		{
			// An overwritten environment is destroyed only when its id is set, and its animation
			// runs on its own.
			if (Parameters.OverwrittenEnvironmentId != EntityUtils.UNINITIALIZED_ENTITY_ID)
			{
				DestroyCardEffectAnimation animation = AnimationFactory.CreateEffectAnimation<DestroyCardEffectAnimation>();
				animation.DestroyedCardId = Parameters.OverwrittenEnvironmentId;
				animation.Start();
			}
		}

		private void HandleReadyToTurnIntoLane()
		{
			if (Parameters.IsCancelledOut)
			{
				CancelOut();
			}
			else
			{
				TurnIntoLane();
			}
		}

		private void CancelOut()
		{
			// A cancelled-out card never becomes the lane's environment, and the lane is left
			// empty.
			Lane.ActiveEnvironment = null;
			CardDeleter.DeleteCard(Card);
			Complete();
		}

		private void TurnIntoLane()
		{
			GameObject cardObject = Card.GetGameObject();
		
			// The card is placed at the lane's environment position directly, not tweened there.
			cardObject.transform.position = Lane.GetLanePositionForEnvironment();

			Card.TurnIntoLane();

			Lane.ActiveEnvironment = Card;

			Complete();
		}

		private void Complete()
		{
			IsComplete = true;
			CompleteSignal.Dispatch(this);
		}
	}
}
