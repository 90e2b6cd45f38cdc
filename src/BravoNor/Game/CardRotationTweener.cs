/*
 * Spins a card view in or out with tweens that act on a temporary pivot object. RotateCardOut and
 * RotateCardIn fill an AnimationParameters value and pass it to RotateCard. RotateCard reparents
 * the card under a new pivot placed OFFSET_Y above it, starts a delayed scale tween on the pivot,
 * and starts a looping rotation of the pivot about its z axis. When the rotation loops complete,
 * the pivot's children go back to the pivot's parent with the final card scale. The pivot is then
 * destroyed and the caller's callback runs.
 */
using BravoNor.Game;
using UnityEngine;
using BravoNor.Utilities;

namespace BravoNor.Game
{
	public class CardRotationTweener
	{
		/// <summary>
		/// The card sits at -OFFSET_Y inside the pivot, so it turns about a point 0.57 units above
		/// its own origin.
		/// </summary>
		const float OFFSET_Y = 0.57f;

		const float SCALE_OUT_TIME = 0.3f;
		const int ROTATE_OUT_LOOPS = 4;
		const float SCALE_IN_TIME = 0.15f;
		const int ROTATE_IN_LOOPS = 2;
		/// <summary>
		/// Length of one full -360 degree turn. The spin runs NumRotationLoops loops of this
		/// length, for example 4 loops for RotateCardOut.
		/// </summary>
		const float SINGLE_ROTATION_TIME = 0.15f;

		/// <summary>
		/// FromScale and ToScale drive the pivot's scale, while FinalCardScale is applied to the
		/// card itself, both on attach and on detach.
		/// </summary>
		struct AnimationParameters
		{
			public GameObject Card;
			public Vector3 FromScale;
			public Vector3 ToScale;
			public Vector3 FinalCardScale;
			public float Time;
			public LeanTweenType ScaleTweenType;
			public int NumRotationLoops;
			public System.Action Callback;
		}

		public static void RotateCardOut(CardView card)
		{
			var animObject = card.GetGameObject();
			// The pivot shrinks from one to zero while the card keeps its current local scale. An
			// empty callback is passed because the completion handler invokes Callback without a
			// null check.
			var parameters = new AnimationParameters { Card = animObject, FromScale = Vector3.one, ToScale = Vector3.zero, FinalCardScale = animObject.transform.localScale, Time = SCALE_OUT_TIME, ScaleTweenType = LeanTweenType.easeOutCubic, NumRotationLoops = ROTATE_OUT_LOOPS, Callback = () => { } };
			RotateCard(parameters);
		}

		public static void RotateCardIn(CardView card, Vector3 toScale, System.Action callback)
		{
			var animObject = card.GetGameObject();
			// The pivot grows from zero to one over one rotation's time, and the card takes
			// toScale as soon as it is attached.
			var parameters = new AnimationParameters { Card = animObject, FromScale = Vector3.zero, ToScale = Vector3.one, FinalCardScale = toScale, Time = SINGLE_ROTATION_TIME, ScaleTweenType = LeanTweenType.easeInCubic, NumRotationLoops = ROTATE_IN_LOOPS, Callback = callback };
			RotateCard(parameters);
		}

		static void RotateCard(AnimationParameters parameters)
		{
			// Attaching comes first so that both tweens move the pivot, which now carries the
			// card.
			var animationParent = AttachToRotationPivot(parameters.Card, parameters.FinalCardScale);
			CreateScaleTween(animationParent, parameters);
			CreateRotateTween(animationParent, parameters);
		}

		static void CreateScaleTween(GameObject animationParent, AnimationParameters parameters)
		{
			// The pivot starts at FromScale right away, so during the delay a card rotating in is
			// already at scale zero.
			animationParent.transform.localScale = parameters.FromScale;
			var scaleTween = TweenFactory.GetInstance().Scale(animationParent, parameters.ToScale, parameters.Time);
			scaleTween.setEase(parameters.ScaleTweenType);

			scaleTween.delay = 0.1f;
		}

		static GameObject AttachToRotationPivot(GameObject card, Vector3 cardScale)
		{
			var rotationPivot = new GameObject();

			var cardTransform = card.transform;
			// The pivot shares the card's parent, which keeps it in the same space, and it is
			// raised OFFSET_Y above the card.
			rotationPivot.transform.SetParent(cardTransform.parent);
			rotationPivot.transform.position = new Vector3(cardTransform.position.x, cardTransform.position.y + OFFSET_Y, cardTransform.position.z);
			cardTransform.SetParent(rotationPivot.transform);
			// The local offset cancels the pivot's raise, so the card stays at the pivot's lower
			// end while it spins.
			cardTransform.localPosition = new Vector3(0, -OFFSET_Y, 0);
			cardTransform.localScale = cardScale;

			return rotationPivot;
		}

		static void CreateRotateTween(GameObject rotationPivot, AnimationParameters parameters)
		{
			// A single clockwise full turn about the z axis. Linear ease keeps the speed even
			// across the looped turns.
			var tween = TweenFactory.GetInstance().RotateAround(rotationPivot, new Vector3(0, 0, 1), -360.0f, SINGLE_ROTATION_TIME);
			tween.setEase(LeanTweenType.linear);
			tween.setLoopCount(parameters.NumRotationLoops);
			tween.setLoopType(LeanTweenType.clamp);
			// Cleanup runs only after all the loops finish. The card is detached before the
			// callback, so the callback sees the card back under its original parent.
			tween.onComplete = () =>
			{
				UnattachRotationPivot(rotationPivot, parameters.FinalCardScale);
				parameters.Callback();
			};
		}

		/// <summary>
		/// Reparent all of the pivot's children to the pivot's parents and destroys pivot.
		/// </summary>
		/// <param name="rotationPivot">The game object to remove and destroy.</param>
		/// <param name="cardScale">The children's scale after being removed.</param>
		static void UnattachRotationPivot(GameObject rotationPivot, Vector3 cardScale)
		{
			for (var i = 0; i < rotationPivot.transform.childCount; ++i)
			{
				var child = rotationPivot.transform.GetChild(i);

				// The restored position is the pivot's local position minus OFFSET_Y, which undoes
				// the raise made in AttachToRotationPivot.
				var originalChildPosition = rotationPivot.transform.localPosition;
				originalChildPosition.y -= OFFSET_Y;

				// Scale and local position are set right after reparenting, which overrides the
				// kept world transform.
				child.SetParent(rotationPivot.transform.parent, true);
				child.localScale = cardScale;
				child.transform.localPosition = originalChildPosition;
			}
			GameObject.Destroy(rotationPivot);
		}
	}
}
