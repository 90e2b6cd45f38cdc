/*
 * Shows the last stretch of a turn timer as a fill meter that scales in, drains and then flashes.
 * UpdateTime shows the meter once timeLeft is at most TimeUntilEndBeforeShowing and starts
 * flashing at TimeUntilEndBeforeFlashing. While flashing, Update blends the fill color toward
 * FlashColor. Deactivate scales the meter out, deactivates it when the tween completes, and
 * restores the original color.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class LocalTurnTimerView : MonoBehaviour, TurnTimerViewAdapter
	{
		public BlockMeterViewComponent FillView;
		public float StartPercentage;
		public float EndPercentage;
		public long TimeUntilEndBeforeShowing = 10000L;
		public long TimeUntilEndBeforeFlashing = 3000L;
		public float FlashSpeed = 3f;
		public float ScaleAnimationTime = 0.3f;
		public Color FlashColor = Color.white;
		
		private bool IsShowing;
		private Vector3 ViewScale;
		private Color ViewColor;
		
		private bool IsFlashing;
		private float FlashTime;
		
		private float MinPercentage;

		public void Start()
		{
			ViewScale = FillView.transform.localScale;
			ViewColor = FillView.ImageColor;
			DeactivateFillView();
		}
		
		public void Activate()
		{
			// Resets the lowest fraction seen, so any fraction below 1 can set the fill for the
			// new timer.
			MinPercentage = 1f;
		}
		
		public void Deactivate()
		{
			HideView();
		}
		
		public void UpdateTime(long timeLeft, long duration)
		{
			if (timeLeft <= TimeUntilEndBeforeShowing)
			{
				ShowView();
				SetViewFillPercent(timeLeft);
			}
			
			if (timeLeft <= TimeUntilEndBeforeFlashing)
			{
				StartFlashing();
			}
		}
		
		private void StartFlashing()
		{
			if (!IsFlashing)
			{
				IsFlashing = true;
				FlashTime = 0;
			}
		}

		//If you quit and rejoin, the update will come out of order.
		//So only accept updated that have MinPercentage less than what we already have.  
		private void SetViewFillPercent(long timeLeft)
		{
			float fraction = (float) timeLeft / (float) TimeUntilEndBeforeShowing;
			// Linear map: with TimeUntilEndBeforeShowing 10000 and timeLeft 2500, fraction is
			// 0.25, giving EndPercentage plus a quarter of the span toward StartPercentage.
			float value = EndPercentage + (StartPercentage - EndPercentage) * fraction;
			if (fraction < MinPercentage)
			{
				MinPercentage = fraction;
				FillView.SetFillPercentage(value);
			}
		}

		private void ShowView()
		{
			if (!IsShowing)
			{
				this.FillView.gameObject.transform.localScale = Vector3.zero;
				this.FillView.gameObject.SetActive(true);
				LeanTween.cancel(this.FillView.gameObject);
				LeanTween.scale(this.FillView.gameObject, ViewScale, ScaleAnimationTime);
				IsShowing = true;
			}
		}

		private void HideView()
		{
			if (IsShowing)
			{
				LeanTween.cancel(this.FillView.gameObject);
				LTDescr descriptor = LeanTween.scale(this.FillView.gameObject, Vector3.zero, ScaleAnimationTime);
				descriptor.onComplete = DeactivateFillView;
				IsShowing = false;
			}

			StopFlashing();
		}
		
		private void StopFlashing()
		{
			IsFlashing = false;
			FillView.ImageColor = ViewColor;
		}
		
		private void DeactivateFillView()
		{
			FillView.gameObject.SetActive(false);
		}

		public void Update()
		{
			if (IsFlashing)
			{
				// PingPong keeps the blend between 0 and 1, swinging back and forth as FlashTime
				// grows by FlashSpeed per second.
				float newValue = Mathf.PingPong(FlashTime, 1);
				FillView.ImageColor = Color.Lerp(ViewColor, FlashColor, newValue);
				FlashTime += Time.deltaTime * FlashSpeed;
			}
		}
	}
}
