/*
 * A toast that fades in, stays visible, fades out while drifting upward, then destroys itself.
 * Restart cancels the running tweens and coroutine and begins the whole sequence again.
 * KillToastWithAToaster cancels them and destroys the object at once.
 */
using strange.extensions.mediation.impl;
using BravoNor.Utilities;
using System.Collections;
using UnityEngine;

namespace BravoNor.DeckEditor
{
	[RequireComponent(typeof(RectTransform))]
	public class InvalidDeckComponent : View
	{
		private RectTransform RectTransform;
		
		private IEnumerator WaitToDestroyEnumerator;
		
		[SerializeField]
		private float FadeInTime = 0.8f;
		[SerializeField]
		private float FadeOutTime = 0.6f;
		[SerializeField]
		private float VisibleTime = 2f;
		[SerializeField]
		private float Distance = 40f;
		[SerializeField]
		public CanvasGroup CanvasGroup;
		
		private LTDescr PositionTween;
		private LTDescr AlphaTween;
		
		protected override void Awake()
		{
			base.Awake();
			RectTransform = GetComponent<RectTransform>();
		}

		protected override void Start()
		{
			base.Start();
			// The alpha starts at zero so the first fade-in begins from fully transparent.
			CanvasGroup.alpha = 0f;
			WaitToDestroyEnumerator = WaitToDestroy();
			StartCoroutine(WaitToDestroyEnumerator);
		}

		internal void KillToastWithAToaster()
		{
			StopToastWait();
			Destroy(gameObject);
		}

		public void Restart()
		{
			StopToastWait();
			// A restarted toast fades in from its current alpha, because the fade-in tween reads
			// CanvasGroup.alpha. Its position, however, jumps back to -Distance.
			WaitToDestroyEnumerator = WaitToDestroy();
			StartCoroutine(WaitToDestroyEnumerator);
		}
		
		private void StopToastWait()
		{
			if(WaitToDestroyEnumerator != null)
			{
				StopCoroutine(WaitToDestroyEnumerator);
			}
			
			if(PositionTween != null)
			{
				PositionTween.cancel();
				PositionTween = null;
			}
			
			if(AlphaTween != null)
			{
				AlphaTween.cancel();
				AlphaTween = null;
			}
		}
		
		private IEnumerator WaitToDestroy()
		{
			if(RectTransform != null)
			{
				// The drift spans the whole lifetime. With the defaults it moves from -40 to 40
				// over 0.8 + 2 + 0.6 = 3.4 seconds.
				PositionTween = TweenFactory.GetInstance().Value(gameObject, (value) =>
				{
					RectTransform.localPosition = new Vector3(RectTransform.localPosition.x, value);
				}, -Distance, Distance, (FadeInTime + VisibleTime + FadeOutTime));
			}
			
			AlphaTween = TweenFactory.GetInstance().Value(gameObject, (f) =>
			{
				CanvasGroup.alpha = f;
			}, CanvasGroup.alpha, 1f, FadeInTime);
			
			// With the defaults, the fade-out starts 2.8 seconds after the fade-in began.
			yield return new WaitForSeconds(FadeInTime + VisibleTime);
			
			AlphaTween = TweenFactory.GetInstance().Value(gameObject, (f) =>
			{
				CanvasGroup.alpha = f;
			}, 1f, 0f, FadeOutTime);
			
			yield return new WaitForSeconds(FadeOutTime);
			// Tweens are cancelled before the object is destroyed, so none keep writing to the
			// destroyed transform or canvas group.
			KillToastWithAToaster();
		}
	}
}
