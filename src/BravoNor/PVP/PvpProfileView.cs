/*
 * Draws a rank badge from PvpRankProfileData: star sprite, rank number, frame and icon. The data
 * is kept so that RankUp and TierUp can later switch to the next-rank sprites. SetData must run
 * before either of them, because they read the stored data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PVP
{
	public class PvpProfileView : MonoBehaviour
	{
		public PvpRankStarView StarView;
		public Image Frame;
		public Image Icon;
		private PvpRankProfileData CurrentData;

		public void SetData(PvpRankProfileData data)
		{
			CurrentData = data;

			// A rank of -1 is PvpRankViewDataProvider's unknown-user rank, and it hides the whole
			// star view.
			StarView.gameObject.SetActive(CurrentData.CurrentRank != -1);
			StarView.SetStar(CurrentData.StarForRankSprite);
			SetStarRank(CurrentData.IsMaxTier, CurrentData.CurrentRank);

			SetFrame(data.FrameForRankSprite);
			SetIcon(data.IconForRankSprite);
		}

		public void SetPic(Sprite picData)
		{
			SetIcon(picData);
		}

		private void SetFrame(Sprite sprite)
		{
			Frame.sprite = sprite;
		}

		private void SetIcon(Sprite sprite)
		{
			Icon.sprite = sprite;
		}

		/// <summary>
		/// At max tier the rank number is hidden, not updated.
		/// </summary>
		private void SetStarRank(bool isMaxTier, int currentRank)
		{
			if (isMaxTier)
			{
				StarView.HideRank();
			}
			else
			{
				StarView.SetCount(currentRank);
			}
		}

		/// <summary>
		/// Reapplies the stored rank number and swaps the icon to the next rank's icon, leaving the
		/// frame unchanged.
		/// </summary>
		public void RankUp()
		{
			SetStarRank(CurrentData.IsMaxTier, CurrentData.CurrentRank);
			SetIcon(CurrentData.IconForNextRankSprite);
		}

		/// <summary>
		/// Swaps the star and frame to the next rank's sprites; the icon and number are left alone.
		/// </summary>
		public void TierUp()
		{
			StarView.SetStar(CurrentData.StarForNextRankSprite);
			SetFrame(CurrentData.FrameForNextRankSprite);
		}
	}
}
