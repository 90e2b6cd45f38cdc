/*
 * Inputs for choosing frame sprites: faction, rarity, set, and fighter or power flags.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public struct CardFrameSpriteData
	{
		public FactionType Faction;

		public RarityValue Rarity;

		public string Set;

		public bool IsFighter;

		public bool IsPower;
	}
}
