/*
 * Splits a batch of history records into three lists: drawn-card records, records whose target is
 * a card drawn in the same batch, and all other effect records. SortIntoLists builds an instance
 * and fills it in two passes over the same input. Show-choice records go into none of the lists.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	public class SortedTriggeredEffectRecords
	{
		public readonly List<DrawCardRecord> DrawCardRecords = new List<DrawCardRecord>();
		public readonly List<Record> HeraldRecords = new List<Record>();
		public readonly List<Record> TriggeredEffectRecords = new List<Record>();

		public static SortedTriggeredEffectRecords SortIntoLists(List<Record> records)
		{
			var sorted = new SortedTriggeredEffectRecords();
			sorted.Categorize(records);
			return sorted;
		}

		private void Categorize(ICollection<Record> records)
		{
			// Order matters here. AddEffectRecords finds heralds by searching DrawCardRecords, so
			// if it ran first every record would land in TriggeredEffectRecords.
			AddDrawRecords(records);
			AddEffectRecords(records);
		}

		private void AddEffectRecords(IEnumerable<Record> records)
		{
			foreach (var record in records)
			{
				// Choice and draw records are never placed in either effect list.
				if (record.RecordType == RecordType.ShowChoice || record is DrawCardRecord)
				{
					continue;
				}

				List<Record> category = GetCategory(record);
				category.Add(record);
			}
		}

		private List<Record> GetCategory(Record record)
		{
			if (IsHerald(record))
			{
				return HeraldRecords;
			}
			else
			{
				return TriggeredEffectRecords;
			}
		}

		private void AddDrawRecords(IEnumerable<Record> records)
		{
			foreach (var record in records)
			{
				var drawCardRecord = record as DrawCardRecord;
				if (drawCardRecord != null)
				{
					DrawCardRecords.Add(drawCardRecord);
				}
			}
		}

		private bool IsHerald(Record record)
		{
			// A target id of -1 means the record has no target entity, so it is never a herald.
			// For example, a record targeting entity 42 is a herald only if some draw record in
			// this batch drew card 42.
			int targetId = record.GetEntityId(RecordKey.TargetId);
			if (targetId != -1)
			{
				return IsHerald(targetId);
			}

			return false;
		}

		private bool IsHerald(int targetId)
		{
			for (int i = 0; i < DrawCardRecords.Count; ++i)
			{
				DrawCardRecord drawCardRecord = DrawCardRecords[i];
				int cardEntityId = drawCardRecord.Card.EntityId;
				if (cardEntityId == targetId)
				{
					return true;
				}
			}

			return false;
		}

		public bool HasDrawCards()
		{
			return DrawCardRecords.Count > 0;
		}

		public bool HasHeralds()
		{
			return HeraldRecords.Count > 0;
		}
	}
}
