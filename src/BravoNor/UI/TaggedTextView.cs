/*
 * Displays text in a TextMeshPro field and turns pointer clicks and hover over TMP link tags into
 * signals. SetTextFromLocalizationKey and SetTextFromTaggedText do not write the field themselves.
 * They store the value as pending and dispatch a signal, and TaggedTextViewMediator translates or
 * converts the value and calls SetTextDirect. A value set before the mediator registers stays
 * pending until the mediator pulls and clears it. Clicks and a per-frame hover coroutine both go
 * through HandleLinkEvent, which finds the link under a screen point and reports its index, id,
 * param and centre point.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine.EventSystems;
using BravoNor.Utilities;

namespace BravoNor.UI
{
	public class TaggedTextView : View, IPointerDownHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
	{
		public TextMeshProUGUI TextField;
		
		// If non-null, will use this RectTransform to convert point-clicks to link clicks
		// Regardless, all points are in its local space inside the Canvas attached to the TextField
		public RectTransform LinkTapParent;

		public Signal<string> OnLocalizationKeySet = new Signal<string>();
		public Signal<string> OnTaggedTextSet = new Signal<string>();

		public TappedSignal OnLinkTapped = new TappedSignal();
		public Signal OnNonLinkTapped = new Signal();

		public TappedSignal OnLinkEntered = new TappedSignal();
		public Signal OnLinkExited = new Signal();

		private Camera CanvasCamera;

		private string PendingText;
		private bool PendingTextIsLocalizationKey;

		private Coroutine HoverCheckRoutine;


		protected override void Awake()
		{
			base.Awake();

			// Camera.main is read once here and used for every hit test and screen/world
			// conversion below, so a later change of main camera is not picked up.
			CanvasCamera = Camera.main;
		}

		public void SetTextDirect(string text)
		{
			TextField.text = text;
		}

		public void SetTextFromLocalizationKey(string key)
		{
			// The value is kept even when no listener exists yet, so a mediator registered later
			// can still apply it; the flag records which conversion path it needs.
			PendingText = key;
			PendingTextIsLocalizationKey = true;

			OnLocalizationKeySet.Dispatch(key);
		}

		public void SetTextFromTaggedText(string text)
		{
			PendingText = text;
			PendingTextIsLocalizationKey = false;

			OnTaggedTextSet.Dispatch(text);
		}

		public bool HasPendingText()
		{
			// Pending means non-null, so an empty string still counts as pending text.
			return PendingText != null;
		}

		public bool IsPendingTextLocalizationKey()
		{
			return PendingTextIsLocalizationKey;
		}

		public string GetPendingText()
		{
			return PendingText;
		}

		public void ClearPendingText()
		{
			// Only the text is cleared; the key flag keeps its last value, which is read only
			// while HasPendingText is true.
			PendingText = null;
		}

        public void OnPointerClick(PointerEventData eventData)
		{
			// pressPosition is where the press began, so a press that starts on a link and is
			// released elsewhere on this object still resolves to that link.
			HandleLinkEvent(eventData.pressPosition, OnLinkTapped, OnNonLinkTapped);
		}

        public void OnPointerDown(PointerEventData eventData)
		{
			
		}

        public void OnPointerEnter(PointerEventData eventData)
        {
			// The null check keeps a single hover coroutine running even if Enter fires again
			// before Exit.
			if (HoverCheckRoutine == null)
			{
				HoverCheckRoutine = StartCoroutine(CheckForHover());
			}
        }

        public void OnPointerExit(PointerEventData eventData)
		{
			// OnLinkExited is dispatched on every exit, whether or not a link was hovered.
			if (HoverCheckRoutine != null)
			{
				StopCoroutine(HoverCheckRoutine);
				HoverCheckRoutine = null;
			}

			OnLinkExited.Dispatch();
        }

		private IEnumerator CheckForHover()
		{
			while (true)
			{
				// Polls once per frame, at the end of the frame.
				yield return new WaitForEndOfFrame();

				// it's possible this check occurs before the GameObject is hidden
				if (TextField.gameObject.activeInHierarchy)
				{
					// There is no event data here, so the live mouse position is used. While the
					// pointer stays over a link, OnLinkEntered fires again every frame, and over
					// plain text OnLinkExited fires every frame.
					HandleLinkEvent(Input.mousePosition, OnLinkEntered, OnLinkExited);
				}
			}
		}

		private void HandleLinkEvent(Vector3 position, TappedSignal tapped, Signal nonTapped)
		{
			// FindIntersectingLink returns -1 when the point is over no link, which takes the
			// non-link branch.
			var linkIndex = TMP_TextUtilities.FindIntersectingLink(TextField, position, CanvasCamera);

			if (linkIndex < 0)
			{
				nonTapped.Dispatch();
				return;
			}

			var linkInfo = TextField.textInfo.linkInfo[linkIndex];

			Rect linkRect = new Rect();
			// The link rect is taken in world space and reduced to its centre. That centre is
			// projected to screen space and then into the local space of the reference
			// RectTransform.
			TMP_TextUtilities.GetWorldSpaceRectForLink(TextField, linkIndex, CanvasCamera, ref linkRect);
			Vector3 worldSpaceLinkCenterPoint = linkRect.center;

			Vector2 screenSpaceLinkCenterPoint = RectTransformUtility.WorldToScreenPoint(CanvasCamera, worldSpaceLinkCenterPoint);

			Vector2 localLinkCenterPoint;
			// With no LinkTapParent, the transform of the text field's canvas is the reference
			// space.
			RectTransform parentSpaceForLinkTap = LinkTapParent == null ? TextField.canvas.transform as RectTransform : LinkTapParent;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(parentSpaceForLinkTap, screenSpaceLinkCenterPoint, CanvasCamera, out localLinkCenterPoint);
			
			tapped.Dispatch(linkIndex, linkInfo.link, linkInfo.param, localLinkCenterPoint);
		}
	}
}
