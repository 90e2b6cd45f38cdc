/*
 * Serializable set of per-player game settings, such as deck and hand sizes, draw counts, starting
 * sun and health, and superblock settings. Equality compares a fixed subset of the fields by
 * value; the hash code throws, and Clone makes its own copy of the superblock table.
 */
using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Utilities
{
	[System.Serializable]
	public class PlayerParameters
	{
		public FactionType Faction;
		public int MinimumDeckSize;
		public int InitialCardsToDrawFromDeck;
		public int InitialCardsToDrawFromSuperpowerPool;
		public int NumCardsToDrawPerTurn;
		
		public int InitialSunCount;

		public bool ShuffleDeckAtStartOfGame;
		public bool ShuffleSuperpowerPoolAtStartOfGame;
		public bool MulliganAtStartOfGame;

		public int MaxHandSize;

		public int InitialHealth;
		/// <summary>
		/// An int, although AreFieldsEqual compares it with a float tolerance.
		/// </summary>
		public int SuperBlockChance;
		
		public bool DiesWhenDrawingOnEmpty;
		public bool HasTimedTurns;

		public bool CreateAllCardsInDeck;

		/// <summary>
		/// A reference type, so Clone replaces it and does not leave the copy sharing it.
		/// </summary>
		public SuperBlockTable SuperBlockTable =
			new SuperBlockTable();

		public int BlockMeterMax;
		public int SuperBlockHealthThreshold;

		/// <summary>
		/// A null argument and any object that is not a PlayerParameters both give false; the cast
		/// to object keeps the null checks from calling any overloaded equality operator.
		/// </summary>
		public override bool Equals(System.Object obj)
		{
			if (obj == null)
			{
				return false;
			}

			PlayerParameters p = obj as PlayerParameters;
			if ((System.Object)p == null)
			{
				return false;
			}

			return AreFieldsEqual(p);
		}

		/// <summary>
		/// Only the fields listed here decide equality; DiesWhenDrawingOnEmpty, HasTimedTurns,
		/// CreateAllCardsInDeck, SuperBlockTable and BlockMeterMax do not. For SuperBlockChance, 5
		/// and 5 differ by 0, which passes, and 5 and 6 differ by 1, which fails.
		/// </summary>
		private bool AreFieldsEqual(PlayerParameters their)
		{
			return Faction == their.Faction &&
				MinimumDeckSize == their.MinimumDeckSize &&
				InitialCardsToDrawFromDeck == their.InitialCardsToDrawFromDeck &&
				InitialCardsToDrawFromSuperpowerPool == their.InitialCardsToDrawFromSuperpowerPool &&
				NumCardsToDrawPerTurn == their.NumCardsToDrawPerTurn &&
				InitialSunCount == their.InitialSunCount &&
				ShuffleDeckAtStartOfGame == their.ShuffleDeckAtStartOfGame &&
				ShuffleSuperpowerPoolAtStartOfGame == their.ShuffleSuperpowerPoolAtStartOfGame &&
				MulliganAtStartOfGame == their.MulliganAtStartOfGame &&
				MaxHandSize == their.MaxHandSize &&
				InitialHealth == their.InitialHealth &&
				Math.Abs(SuperBlockChance - their.SuperBlockChance) < 0.001f &&
				SuperBlockHealthThreshold == their.SuperBlockHealthThreshold;
		}
		
		public bool Equals(PlayerParameters p)
		{
			if ((object)p == null)
			{
				return false;
			}
			return AreFieldsEqual(p);
		}

		/// <summary>
		/// Putting an instance into a Dictionary key or a HashSet throws NotImplementedException.
		/// </summary>
		public override int GetHashCode()
		{
			throw new System.NotImplementedException("I don't work in your hash map.");
		}

		/// <summary>
		/// MemberwiseClone copies every field, value and reference alike; the table reference is
		/// then swapped for the result of SuperBlockTable.Clone().
		/// </summary>
		public PlayerParameters Clone()
		{
			PlayerParameters clone = (PlayerParameters) this.MemberwiseClone();
			clone.SuperBlockTable = clone.SuperBlockTable.Clone();
			return clone;
		}

		/// <summary>
		/// The doubled braces print as literal braces. SuperBlockTable, BlockMeterMax and
		/// SuperBlockHealthThreshold are not printed.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{{ Faction = {0}, MinimumDeckSize = {1}, InitialCardsToDrawFromDeck = {2}, " +
				"InitialCardsToDrawFromSuperpowerPool = {3}, NumCardsToDrawPerTurn = {4}, InitialSunCount = {5}, " +
				"ShuffleDeckAtStartOfGame = {6}, ShuffleSuperpowerPoolAtStartOfGame = {7}, " +
				"MulliganAtStartOfGame = {8}, MaxHandSize = {9}, InitialHealth = {10}, SuperBlockChance = {11}, " +
				"DiesWhenDrawingOnEmpty = {12}, HasTimedTurns = {13}, CreateAllCardsInDeck = {14} }}", 
				Faction, MinimumDeckSize, InitialCardsToDrawFromDeck, InitialCardsToDrawFromSuperpowerPool,
				NumCardsToDrawPerTurn, InitialSunCount, ShuffleDeckAtStartOfGame, ShuffleSuperpowerPoolAtStartOfGame,
				MulliganAtStartOfGame, MaxHandSize, InitialHealth, SuperBlockChance, DiesWhenDrawingOnEmpty,
				HasTimedTurns, CreateAllCardsInDeck);
		}
	}
}
