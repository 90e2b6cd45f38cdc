/*
 * Pops a gravestone spy icon in and out by scaling it between its authored scale and zero on X and
 * Y. Awake records the authored scale and hides the object. Show activates it and tweens it up,
 * optionally after ShowDelayTime; Hide tweens it down and deactivates it when the tween ends.
 * IsVisible tracks the target state, so repeated Show or Hide calls do nothing.
 */
using UnityEngine;
using BravoNor.Utilities;

namespace BravoNor.Game
{
	public class GravestoneSpyView : MonoBehaviour
	{
		public float AnimationTime = 0.5f;
		public float ShowDelayTime = 1f;

		bool IsVisible = false;
		Vector3 DesiredScale;
		
		public void Awake()
		{
			DesiredScale = gameObject.transform.localScale;
			// Z stays 1, so only the width and height collapse.
			gameObject.transform.localScale = new Vector3 (0, 0, 1);
			gameObject.SetActive (false);
		}

		public void SetVisibility ( bool isVisible, bool useDelay )
		{
			if ( IsVisible != isVisible )
			{
				if ( isVisible )
				{	Show(useDelay); }
				else
				{	Hide(); }
			}
		}

		public void Show( bool useDelay )
		{
			if ( IsVisible == false )
			{
				IsVisible = true;
				gameObject.SetActive (true);
				AnimateIn( useDelay );
			}
		}

		void AnimateIn( bool useDelay )
		{
			var factory = TweenFactory.GetInstance ();
			var tween = factory.Scale (gameObject, DesiredScale, AnimationTime);
			tween.tweenType = LeanTweenType.easeOutBack;
			
			if ( useDelay )
			{
				tween.delay = ShowDelayTime;
			}
		}

		public void Hide()
		{
			if ( IsVisible )
			{
				IsVisible = false;
				AnimateOut();
			}
		}

		void AnimateOut()
		{
			var factory = TweenFactory.GetInstance();
			var tween = factory .Scale (gameObject, new Vector3 (0, 0, 1), AnimationTime);
			tween.tweenType = LeanTweenType.easeInBack;
			// Deactivation waits for the shrink tween so the icon is seen shrinking.
			tween.onComplete = DisableGameObject;
		}

		void DisableGameObject()
		{
			gameObject.SetActive (false);
		}
	}
}
