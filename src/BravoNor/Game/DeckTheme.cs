/*
 * Holds authored data only: each getter returns the serialized field itself, not a copy, so a
 * caller that changes a returned list or array changes the loaded theme for every later reader.
 * Name is the asset's own name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// An authored deck theme: the heroes it suits, the card counts it aims for per cost, and the
	/// affinities (per cost, rarity, subtype, tag and named card) that weight the automatic deck
	/// builder's picks.
	/// </summary>
	public class DeckTheme : ScriptableObject, DeckThemeInterface
	{
		/// <summary>
		/// Subtype and tag affinities are lists of these pairs, so one key can appear more than
		/// once; nothing here merges duplicates.
		/// </summary>
		[Serializable]
		public class AffinityKeyValue
		{
			public string Key;
			public float Value;
		}

		[Serializable]
		public class CardAffinityKeyValue
		{
			/// <summary>
			/// Card affinities are keyed by the card's guid number instead of a string key.
			/// </summary>
			public int CardGuid;
			public float Value;
		}

		public List<string> HeroIds = new List<string>();
		/// <summary>
		/// Arrays and lists start empty rather than null, so an unset theme gives empty collections
		/// to its readers.
		/// </summary>
		public int[] CostTargetCounts = new int[0];
		public int FighterTargetCount;
		public int EffectTargetCount;
		public float TypeWeight;
		public float[] CostAffinities = new float[0];
		public float[] RarityAffinities = new float[0];
		public List<AffinityKeyValue> SubtypeAffinities = new List<AffinityKeyValue>();
		public List<AffinityKeyValue> TagAffinities = new List<AffinityKeyValue>();
		public List<CardAffinityKeyValue> CardNameAffinities = new List<CardAffinityKeyValue>();
		public float RandomWeightMax;

		/// <summary>
		/// UnityEngine.Object's name, so renaming the asset renames the theme.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		public ICollection<string> GetHeroIds()
		{
			return HeroIds;
		}

		public int[] GetCostTargetCounts()
		{
			return CostTargetCounts;
		}

		public int GetFighterTargetCount()
		{
			return FighterTargetCount;
		}

		public int GetEffectTargetCount()
		{
			return EffectTargetCount;
		}

		public float GetTypeWeight()
		{
			return TypeWeight;
		}

		public float[] GetCostAffinities()
		{
			return CostAffinities;
		}

		public float[] GetRarityAffinities()
		{
			return RarityAffinities;
		}

		public IList<AffinityKeyValue> GetSubtypeAffinities()
		{
			return SubtypeAffinities;
		}

		public IList<AffinityKeyValue> GetTagAffinities()
		{
			return TagAffinities;
		}

		public IList<CardAffinityKeyValue> GetCardNameAffinities()
		{
			return CardNameAffinities;
		}

		public float GetRandomWeightMax()
		{
			return RandomWeightMax;
		}
	}
}
