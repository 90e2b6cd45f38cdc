/*
 * Describes one player's choices for a match: player, deck and hero ids, faction, hero level,
 * mulligan permission, display name, tracking flags and deck contents. Equals compares every field
 * and hands the nested deck maps to RawDeckDataComparer. ToString leaves out the deck and tracking
 * fields.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Dtos
{
	public class PlayerSelectionData
	{
		/// <summary>
		/// Marks a hero level that was never set; new instances start with this value.
		/// </summary>
		public const int INVALID_HERO_LEVEL = -1;
		
		public const string MainDeckKey = "main";
		public const string SuperDeckKey = "super";

		public string PlayerId;
		public string DeckId;
		public string HeroId;
		public string HeroAssetId;
		public FactionType Faction;
		public int HeroLevel = INVALID_HERO_LEVEL;
		public bool CanMulligan;
		public string PlayerName;
		public double TrackingSamplingKey;
		public bool IsTracked;
		
		/// <summary>
		/// Two levels: an outer string key, each mapping to an int-to-int map. RawDeckDataComparer
		/// checks both levels by value.
		/// </summary>
		public Dictionary<string, Dictionary<int, int>>  Deck { get; set; }

		public override string ToString()
		{
			return string.Format("PlayerSelectionData[PlayerId = {0}, DeckId= {1}, HeroId = {2}, HeroAssetId = {3}, Faction = {4}, CanMulligan = {5}, PlayerName = {6}, HeroLevel = {7}]",
				PlayerId,
				DeckId,
				HeroId,
				HeroAssetId,
				Faction,
				CanMulligan,
				PlayerName,
				HeroLevel
			);
		}

		/// <summary>
		/// Returns false for null and for any object that is not a PlayerSelectionData; otherwise
		/// it compares field by field.
		/// </summary>
		public override bool Equals(Object obj)
		{
			if (obj == null)
			{
				return false;
			}

			PlayerSelectionData that = obj as PlayerSelectionData;
			if (that == null)
			{
				return false;
			}

			return AreFieldsEqual(that);
		}

		private bool AreFieldsEqual(PlayerSelectionData that)
		{
			return
				this.PlayerId == that.PlayerId &&
				this.DeckId == that.DeckId &&
				this.HeroId == that.HeroId &&
				this.Faction == that.Faction &&
				this.HeroAssetId == that.HeroAssetId &&
				this.HeroLevel == that.HeroLevel &&
				this.CanMulligan == that.CanMulligan &&
				this.PlayerName == that.PlayerName &&
				this.IsTracked == that.IsTracked &&
				IsSameSamplingKey(that.TrackingSamplingKey) &&
				RawDeckDataComparer.AreSame(this.Deck, that.Deck);
		}
		
		private bool IsSameSamplingKey(double samplingKey)
		{
			// Double.Epsilon is the smallest positive double, so this tolerance admits only
			// differences of that tiny size and acts as an exact comparison.
			return Math.Abs(this.TrackingSamplingKey - samplingKey) <= Double.Epsilon;
		}
		
		public override int GetHashCode()
		{
			throw new NotImplementedException("I can't hash.");
		}
	}
}
