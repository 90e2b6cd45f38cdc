/*
 * Scans history records for cards that must be loaded. One pass picks cards from draw,
 * create-in-lane and superpower-pool draw records. A separate pass picks transformation results.
 * Output follows record order, and duplicate cards are kept.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	public class HistoryCreatedCardFinder
	{
		public virtual List<CardIdData> FindCardsToLoad<T>(List<T> records) where T : Record
		{
			var listOfCardsToLoad = new List<CardIdData>();
			foreach (var record in records)
			{
				ExtractCreatedCardFromRecord(record, listOfCardsToLoad);
			}
			return listOfCardsToLoad;
		}

		public virtual List<CardIdData> FindCardsToLoadForReplace<T>(List<T> records) where T : Record
		{
			var listOfCardsToLoad = new List<CardIdData>();
			foreach (var record in records)
			{
				ExtractLoadedCardFromRecord(record, listOfCardsToLoad);
			}
			return listOfCardsToLoad;
		}

		/// <summary>
		/// Each type check is separate, so a record that matches more than one type adds its card
		/// once per match.
		/// </summary>
		private void ExtractCreatedCardFromRecord(Record record, ICollection<CardIdData> listOfCardsToLoad)
		{
			var drawRecord = record as DrawCardRecord;
			if (drawRecord != null) { listOfCardsToLoad.Add(drawRecord.Card); }
			var createCardRecord = record as CreateCardInLaneRecord;
			if (createCardRecord != null) { listOfCardsToLoad.Add(createCardRecord.Card); }
			var drawFromSuperpowerPoolRecord = record as DrawCardFromSuperpowerPoolRecord;
			if (drawFromSuperpowerPoolRecord != null) { listOfCardsToLoad.Add(drawFromSuperpowerPoolRecord.Card); }
		}

		private void ExtractLoadedCardFromRecord(Record record, ICollection<CardIdData> listOfCardsToLoad)
		{
			// Only transformation records count here.
			var transformationRecord = record as TransformIntoCardFromSubsetRecord;
			if (transformationRecord != null) { listOfCardsToLoad.Add(transformationRecord.Card); }
		}
	}
}
