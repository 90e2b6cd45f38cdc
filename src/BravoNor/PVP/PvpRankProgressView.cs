/*
 * Shows progress toward the next rank as a bar whose width comes from stars divided by the rank
 * total. Three masks (main, streak and loss) start at the same width. Each animation moves one
 * star: it changes CurrentData in place, tweens a mask between the old and new width, then
 * refreshes the star data and calls the caller's completion action. Several stars are animated by
 * chaining calls through those callbacks.
 */
using System;
using BravoNor.Utilities;
using TMPro;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor.PVP
{
	public class PvpRankProgressView : View, AnimatedPvpRankProgressView
	{
		public PvpRankStarView StarView;
        public TextMeshProUGUI TierNameText;
        public TextMeshProUGUI StarProgressText;
        public TextMeshProUGUI NextRankText;
		public RectTransform BarMask;
		public RectTransform StarBarMask;
		public RectTransform LossBarMask;
		
		/// <summary>
		/// Mask width is BarX + BarWidth times the filled fraction. With these defaults an empty
		/// bar is 200 wide and a full one 600.
		/// </summary>
		public float BarX = 200;
		public float BarWidth = 400;

		private PvpRankProfileData CurrentData;

		public float SingleStarFillTime = 1.0f;

		public void SetData(PvpRankProfileData data)
		{
			CurrentData = data;
			
			SetStarData();
			SetTierName();
			SetProgressBar();
			SetNextRankText();
		}

		private void SetNextRankText()
		{
			if (null != NextRankText)
			{
				NextRankText.text = CurrentData.NextRankText;
			}
		}

		private void SetProgressBar()
		{
			var maskX = GetMaskXFromCurrentData();
			SetMaskX(BarMask, maskX);
			SetMaskX(StarBarMask, maskX);
			SetMaskX(LossBarMask, maskX);
		}

		/// <summary>
		/// With no data the bar is drawn full. Example: 3 of 5 stars gives 200 + 400 × 0.6 = 440.
		/// </summary>
		private float GetMaskXFromCurrentData()
		{
			float percentage = 1.0f;
			if(CurrentData != null)
			{
				percentage = SafePercentage(CurrentData.CurrentStars, CurrentData.TotalStarsInRank);
			}
			return BarX + (BarWidth * percentage);
		}

		private void SetMaskX(RectTransform barMask, float newX)
		{
			Vector2 barMaskSize = barMask.sizeDelta;
			barMaskSize.x = newX;
			barMask.sizeDelta = barMaskSize;
		}

		/// <summary>
		/// The whole is raised to at least 1, so a TotalStarsInRank of 0 divides by 1 instead of
		/// zero.
		/// </summary>
		private float SafePercentage(int part, int whole)
		{
			return (float)part / Mathf.Max(whole, 1);
		}

		private void SetTierName()
		{
			TierNameText.text = CurrentData.TierName;
		}

		/// <summary>
		/// When the stars reach the total, ResetBar moves CurrentRank to NextRank and zeroes the
		/// stars before the text is built. Example: 5 of 5 is shown as 0 of 5 with all masks at
		/// BarX. The star view always shows NextRank.
		/// </summary>
		private void SetStarData()
		{
			if(CurrentData.CurrentStars == CurrentData.TotalStarsInRank)
			{
				ResetBar();
			}
			int nextRankNum = CurrentData.NextRank;
			string starProgressText = GetStarProgressText(CurrentData.ProgressFormat, CurrentData.CurrentStars, CurrentData.TotalStarsInRank);
			Sprite nextRankSprite = CurrentData.StarForNextRankSprite;

			StarView.SetCount(nextRankNum);
			StarView.SetStar(nextRankSprite);
			StarProgressText.text = starProgressText;
		}

		/// <summary>
		/// An unknown placeholder, such as {2} in the localized format, makes string.Format throw a
		/// FormatException.
		/// </summary>
		private string GetStarProgressText(string format, int stars, int starsToNextRank)
		{
			return string.Format(format, stars, starsToNextRank);
		}

		public void SetVisibility(bool isVisible)
		{
			this.gameObject.SetActive(isVisible);
		}

		/// <summary>
		/// Only BarMask is tweened. The completion handler calls SetStarData, which may reset the
		/// bar when this star fills the rank, and then calls the caller's action.
		/// </summary>
		public void AnimateSingleStarGain(Action singleStarGainComplete)
		{
			var oldMaskX = GetMaskXFromCurrentData();
			CurrentData.CurrentStars++;
			var newMaskX = GetMaskXFromCurrentData();
			var tween = TweenFactory.GetInstance().Value(
				BarMask.gameObject,
				newX =>
				{
					SetMaskX(BarMask, newX);
				},
				oldMaskX,
				newMaskX,
				SingleStarFillTime);
			tween.onComplete = () => {
				SetStarData();
				singleStarGainComplete();
			};
		}

		/// <summary>
		/// Only StarBarMask is tweened, so BarMask stays at the old width until the bar is next
		/// reset.
		/// </summary>
		public void AnimateSingleStreakStarGain(Action singleStreakStarGainComplete)
		{
			var oldMaskX = GetMaskXFromCurrentData();
			CurrentData.CurrentStars++;
			var newMaskX = GetMaskXFromCurrentData();
			var tween = TweenFactory.GetInstance().Value(
				BarMask.gameObject,
				newX =>
				{
					SetMaskX(StarBarMask, newX);
				},
				oldMaskX,
				newMaskX,
				SingleStarFillTime);
			tween.onComplete = () => {
				SetStarData();
				singleStreakStarGainComplete();
			};
		}

		/// <summary>
		/// StarBarMask and BarMask both shrink together, while LossBarMask stays at the old width.
		/// </summary>
		public void AnimateSingleStarLoss(Action singleStarLossComplete)
		{
			var oldMaskX = GetMaskXFromCurrentData();
			CurrentData.CurrentStars--;
			var newMaskX = GetMaskXFromCurrentData();
			var tween = TweenFactory.GetInstance().Value(
				BarMask.gameObject,
				newX =>
				{
					SetMaskX(StarBarMask, newX);
					SetMaskX(BarMask, newX);
				},
				oldMaskX,
				newMaskX,
				SingleStarFillTime);
			tween.onComplete = () => {
				SetStarData();
				singleStarLossComplete();
			};
		}

		/// <summary>
		/// Changes the shared data object, so the new rank and zero stars remain for later
		/// animations and text.
		/// </summary>
		private void ResetBar()
		{
			CurrentData.CurrentRank = CurrentData.NextRank;
			CurrentData.CurrentStars = 0;

			var maskX = GetMaskXFromCurrentData();

			SetMaskX(BarMask, maskX);
			SetMaskX(StarBarMask, maskX);
			SetMaskX(LossBarMask, maskX);
		}

		/// <summary>
		/// Shows one more than the NextRank that SetStarData displays.
		/// </summary>
		public void RankUp()
		{
			StarView.SetCount(CurrentData.NextRank + 1);
		}

		public void TierUp()
		{
			TierNameText.text = CurrentData.NextTierName;
			StarView.SetStar(CurrentData.StarForNextRankSprite);
		}
	}
}
