/*
 * Holds a serializable list of card entries, each a card id with a copy count and a faction,
 * grouped under one faction. SetFaction keeps the group and all its entries on the same faction,
 * GetNumCards totals the copies, and Clone copies every entry into a new group.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Game
{
	[Serializable]
	public class CardEntry
	{
		public string Guid;
		/// <summary>
		/// FullSerializer skips Filter, so it is not saved; Clone does not copy it either.
		/// </summary>
		[FullSerializer.fsIgnoreAttribute]
		public string Filter;
		public FactionType Faction = FactionType.Plants;
		public int CardGuid = -1;
		public int NumCopies = 1;

		public CardEntry()
		{
		}

		public CardEntry Clone()
		{
			return new CardEntry
			{
				Faction = Faction,
				CardGuid = CardGuid,
				Guid = Guid,
				NumCopies = NumCopies
			};
		}
	}

	[Serializable]
	public class CardEntryGroup
	{
		FactionType Faction;
		public List<CardEntry> CardEntries = new List<CardEntry>();

		public CardEntryGroup() { }

		public void SetFaction(FactionType faction)
		{
			this.Faction = faction;
			foreach(CardEntry entry in CardEntries)
			{
				entry.Faction = faction;
			}
		}

		public int GetNumCards()
		{
			int num = 0;
			foreach(CardEntry entry in CardEntries)
			{
				// Counts copies, not entries: two entries with 3 and 1 copies give 4.
				num += entry.NumCopies;
			}

			return num;
		}

		public CardEntryGroup Clone()
		{
			CardEntryGroup newGroup = new CardEntryGroup();

			List<CardEntry> newEntries = new List<CardEntry>();
			foreach(CardEntry entry in CardEntries)
			{
				newEntries.Add(entry.Clone());
			}

			// SetFaction runs while the new group's list is still empty, so it sets only the
			// group's faction. The cloned entries assigned next keep the factions they were copied
			// with.
			newGroup.SetFaction(Faction);
			newGroup.CardEntries = newEntries;
			return newGroup;
		}
	}
}
