/*
 * Steps a PvpProfileView through ranks for testing. Awake shows index 0, and each CycleRank call
 * moves up one index. It wraps back to 0 when the index reaches the end of either sprite list.
 * SetRank shows index plus one as both rank and star count, so index 0 displays rank 1 with one
 * star.
 */
using System.Collections.Generic;
using BravoNor.PVP;
using UnityEngine;

namespace BravoNor.UI
{
	public class PvpProfileWidgetTestController : MonoBehaviour
	{
		public PvpProfileView PvpProfileView;
		public List<Sprite> BorderSprites;
		public List<Sprite> StarSprites;

		private int CurrentRank;

		public void Awake()
		{
			this.CurrentRank = 0;
			this.SetRank(this.CurrentRank);
		}

		public void CycleRank()
		{
			this.CurrentRank++;
			if (this.CurrentRank >= this.BorderSprites.Count || this.CurrentRank >= this.StarSprites.Count)
			{
				this.CurrentRank = 0;
			}
			this.SetRank(this.CurrentRank);
		}

		private void SetRank(int rank)
		{
			var testRankData = new PvpRankProfileData
			{
				CurrentRank = rank + 1,
				CurrentStars = rank + 1,
				FrameForRankSprite = this.BorderSprites[rank],
				StarForRankSprite = this.StarSprites[rank]
			};
			this.PvpProfileView.SetData(testRankData);
		}
	}
}
