/*
 * Holds a player's PVP stars, streak bonus and rank, with rank starting at 1. The public fields
 * and the properties read and write the same values.
 */
using System;

namespace BravoNor.Engine.Dtos
{
	public class PvpData
	{
		public int stars;
		public int streakBonus;
		public int rank = 1;

		public int Stars
		{
			get { return stars; }
			set { stars = value; }
		}

		public int Rank
		{
			get { return rank; }
			set { rank = value; }
		}

		/// <summary>
		/// Exposes streakBonus under another name; ToString also prints it as StreakStars.
		/// </summary>
		public int StreakStars
		{
			get { return streakBonus; }
			set { streakBonus = value; }
		}

		public override String ToString()
		{
			return String.Format("Stars:{0}, Rank:{1}, StreakStars:{2}", stars, rank, streakBonus);
		}


		/// <summary>
		/// Copies all three fields into a new object, so changing the clone leaves this one
		/// unchanged.
		/// </summary>
		public PvpData Clone()
		{
			return new PvpData
			{
				rank = this.rank,
				stars = this.stars,
				streakBonus = this.streakBonus
			};
		}
	}
}
