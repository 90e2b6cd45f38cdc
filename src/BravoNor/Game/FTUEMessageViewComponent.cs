/*
 * Shows and hides the message by activating its GameObject, with Hidden following the last Show or
 * Hide that took effect. A delayed Show runs as a coroutine held in DelayedShow, so Hide or
 * another delayed Show can stop it first. Text, type and narrator are stored as given, and the
 * label and tap hint are touched only when assigned.
 */
using System.Collections;
using BravoNor.Core.Data;
using BravoNor.CopernicusEvents;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// A tutorial message on screen. It starts hidden; Show may wait a delay first, and the
	/// complete signal is sent each time a Hide finishes.
	/// </summary>
	public class FTUEMessageViewComponent : View, FTUEMessageView
	{
		public TMPro.TMP_Text TextLabel;
		public GameObject TapToContinue;
		public Transform CardAnchor;
		public float CardTweenTime = 0.5f;

		private readonly Signal CompleteSignal = new Signal();
		private Coroutine DelayedShow;
		/// <summary>
		/// Starts true; a pending delayed Show leaves it unchanged until the delay has passed.
		/// </summary>
		private bool Hidden = true;

		public CopernicusFunnelEventsVersionThree TelemetryEvent { get; set; }

		public MessageViewType ViewType { get; private set; }

		public MessageNarrator Narrator { get; private set; }

		public string Text { get; private set; }

		public void SetText(string text)
		{
			Text = text;
			if (TextLabel != null)
			{
				TextLabel.text = text;
			}
		}

		public void Show()
		{
			Hidden = false;
			gameObject.SetActive(true);
		}

		public void Show(float delay)
		{
			// Only one delayed show waits at a time: Show(2) followed by Show(1) shows the message
			// 1 s after the second call.
			CancelDelay();
			DelayedShow = StartCoroutine(ShowAfter(delay));
		}

		private IEnumerator ShowAfter(float delay)
		{
			yield return new WaitForSeconds(delay);
			// The wait is over, so CancelDelay has nothing left to stop.
			DelayedShow = null;
			Show();
		}

		public void Hide()
		{
			// A pending delayed show is stopped so it cannot bring the message back after hiding.
			CancelDelay();
			Hidden = true;
			gameObject.SetActive(false);
			// Sent on every Hide, also when the message was hidden already.
			CompleteSignal.Dispatch();
		}

		public void CancelDelay()
		{
			if (DelayedShow != null)
			{
				StopCoroutine(DelayedShow);
				DelayedShow = null;
			}
		}

		public void SetType(MessageViewType type)
		{
			ViewType = type;
		}

		public void SetPosition(float x, float y)
		{
			// Only x and y move; z is kept, so the message keeps its depth.
			transform.position = new Vector3(x, y, transform.position.z);
		}

		public void SetTapToContinueIsVisible(bool isVisible)
		{
			if (TapToContinue != null)
			{
				TapToContinue.SetActive(isVisible);
			}
		}

		public void SetNarrator(MessageNarrator narrator)
		{
			Narrator = narrator;
		}

		public LTDescr CreateCardTween(GameObject card, TweenFactory tweenFactory)
		{
			// Without an anchor the card moves to the message's own position.
			Vector3 target = CardAnchor != null ? CardAnchor.position : transform.position;
			return tweenFactory.Move(card, target, CardTweenTime);
		}

		public Signal GetCompleteSignal()
		{
			return CompleteSignal;
		}

		public bool IsHidden()
		{
			return Hidden;
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public bool Overlaps(Vector2 point)
		{
			// No point counts as over the message.
			return false;
		}
	}
}
