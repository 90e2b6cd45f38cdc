/*
 * Shows the player's rank badge together with either a max-tier view or a progress view, chosen by
 * IsMaxTier. The chosen view is stored behind the AnimatedPvpRankProgressView interface, so star
 * animations go to whichever view is showing. SetData must run before any animation call, because
 * until then no view is stored.
 */
using strange.extensions.mediation.impl;
using System;
using UnityEngine;

namespace BravoNor.PVP
{
	public class PvpRankWidgetView : MonoBehaviour
	{
		public GameObject ProfileViewPrefab;
		public RectTransform ProfileViewParent;
		private PvpProfileView ProfileViewInstance;

		public PvpMaxTierView MaxTierView;
		public PvpRankProgressView ProgressView;

		private AnimatedPvpRankProgressView ProgressViewToUse;

		public void Awake()
		{
			var profileViewObject = Instantiate(ProfileViewPrefab);
			profileViewObject.transform.SetParent(ProfileViewParent, false);
			ProfileViewInstance = profileViewObject.GetComponent<PvpProfileView>();
		}

		/// <summary>
		/// The badge is updated first, then one progress view is shown and the other hidden.
		/// </summary>
		public void SetData(PvpRankProfileData data)
		{
			ProfileViewInstance.SetData(data);
			if (data.IsMaxTier)
			{
				SetMaxTierData(data);
				ProgressViewToUse = MaxTierView;
			}
			else
			{
				SetScrubData(data);
				ProgressViewToUse = ProgressView;
			}
		}

		/// <summary>
		/// RankUp and TierUp always go to ProgressView, even when the max-tier view is the one in
		/// use.
		/// </summary>
		public void RankUp()
		{
			ProfileViewInstance.RankUp();
			ProgressView.RankUp();
		}

		public void TierUp()
		{
			ProfileViewInstance.TierUp();
			ProgressView.TierUp();
		}

		private void SetScrubData(PvpRankProfileData data)
		{
			ProgressView.SetVisibility(true);
			ProgressView.SetData(data);
			MaxTierView.SetVisibility(false);
		}

		/// <summary>
		/// The hidden progress view still receives the data, so its fields stay current.
		/// </summary>
		private void SetMaxTierData(PvpRankProfileData data)
		{
			MaxTierView.SetVisibility(true);
			MaxTierView.SetData(data);
			ProgressView.SetVisibility(false);
			ProgressView.SetData(data);
		}

		public void AnimateSingleStarGain(Action singleStarGainComplete)
		{
			ProgressViewToUse.AnimateSingleStarGain(singleStarGainComplete);
		}

		public void AnimateSingleStreakStarGain(Action singleStreakStarGainComplete)
		{
			ProgressViewToUse.AnimateSingleStreakStarGain(singleStreakStarGainComplete);
		}

		public void AnimateSingleStarLoss(Action singleStarLossComplete)
		{
			ProgressViewToUse.AnimateSingleStarLoss(singleStarLossComplete);
		}
	}
}
