/*
 * Animation for revealing a one-time effect card played from the local hand. On start it looks up
 * the hand, card and optional target views, removes the card from the hand and tweens it by the
 * hand's drag offset over 0.1 seconds. It also pushes the card's audio type, health and attack to
 * the sound manager. When the tween completes it tells the card it was played, marks itself
 * complete and dispatches CompleteSignal.
 */
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
	public class LocalRevealOneTimeEffectAnimation : RevealOneTimeEffectAnimation
	{
		[Inject] public EntityViewMapper ViewMap { private get; set; }
		[Inject] public TweenFactory TweenFactory { private get; set; }
		[Inject] public SoundManagerInterface SoundManager { private get; set; }
		[Inject] public CardTypeUtils CardTypeUtils { private get; set; }
		[Inject] public AudioUtils AudioUtils { private get; set; }
		[Inject] public GameModel GameModel { private get; set; }
	
		private bool IsComplete;

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		/// <summary>
		/// Yielding also waits for the tween, so a following animation does not start before the
		/// card has finished moving.
		/// </summary>
		public override bool CanYield()
		{
			return IsComplete;
		}

		protected override void OnStarted()
		{
			GetViewObjects();

			Hand.RemoveFromHand(Card);

			GameObject cardObject = Card.GetGameObject();

			// The cast throws InvalidCastException if the hand view is not a
			// LocalHandViewComponent; the card moves back by the hand's DragOffset.
			Vector3 position = cardObject.transform.position - ((LocalHandViewComponent)Hand).DragOffset;

			LTDescr tweenDescriptor = TweenFactory.Move(cardObject, position, 0.1f);
			tweenDescriptor.onComplete = HandleComplete;

			SoundManager.GlobalStatUpdate(AudioRTPCList.METACARDSLASTPLAYEDTYPERTPC, AudioUtils.GetAudioCardType(CardId));
			SoundManager.GlobalStatUpdate(AudioRTPCList.METACARDSLASTPLAYEDDEFENSERTPC, CardTypeUtils.GetCardHealth(CardId));
			SoundManager.GlobalStatUpdate(AudioRTPCList.METACARDSLASTPLAYEDATTACKRTPC, CardTypeUtils.GetCardAttack(CardId));
		}

		private void GetViewObjects()
		{
			Hand = ViewMap.GetViewObject<HandView>(HandId);
			Card = ViewMap.GetViewObject<CardView>(CardId);
			// Target stays null when no target id is set.
			Target = TargetId == EntityUtils.UNINITIALIZED_ENTITY_ID ? null : ViewMap.GetViewObject(TargetId);
		}

		private void HandleComplete()
		{
			Card.HandlePlayedAsOneTimeEffect(GameModel.IsLocalPlayerPlants());
			IsComplete = true;
			CompleteSignal.Dispatch(this);
		}
	}
}
