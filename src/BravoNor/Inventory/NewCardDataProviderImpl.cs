/*
 * Keeps, per location, how many copies of each card count as new, stored in
 * LocalData.NewCardTracker.NewCardRecords as location to card id to NewCardData. Card-wide add and
 * decrement calls fan out to every location NewCardDataLocationProvider reports, and each
 * per-location change dispatches NewCardDataChangedInLocationSignal with that location's name.
 * Reads use GetNewCardSetReadOnly, which returns a shared empty dictionary for a missing or null
 * location, while writes use GetOrAddNewCardSetForLocation, which creates the set. Changes stay in
 * memory until PersistChanges saves local data.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
	/// <summary>
	/// The payload is the name of the location whose records changed.
	/// </summary>
	public class NewCardDataChangedInLocationSignal : Signal<string>{}

	public class NewCardDataProviderImpl : NewCardDataProvider
	{
		public NewCardDataProviderImpl()
		{}

		/// <summary>
		/// Shared fallbacks returned instead of null; every missing card or location yields the
		/// same instances.
		/// </summary>
		static readonly NewCardData EmptyNewCardData = new NewCardData();
		static readonly Dictionary<int, NewCardData> EmptyCardSet = new Dictionary<int, NewCardData>();

		[Inject] public LocalDataProvider LocalDataProvider { private get; set; }
		[Inject] public NewCardDataLocationProvider NewCardDataLocationProvider { private get; set; }
		[Inject] public NewCardDataChangedInLocationSignal NewCardDataChangedInLocationSignal { private get; set; }
		[Inject] public ChannelLogger ChannelLogger { private get; set; }

		public NewCardData GetNewCardInfo(string location, int cardId)
		{
			var newCardSet = GetNewCardSetReadOnly(location);
			return newCardSet.ContainsKey(cardId) ? newCardSet[cardId] : EmptyNewCardData;
		}

		/// <summary>
		/// The flags pick which partition is summed: both true counts all new copies, both false
		/// returns 0; with 2 brand-new and 3 other copies, (true, false) gives 2.
		/// </summary>
		public int GetNewCardCountInLocation(string location, bool includeBrandNew, bool includeNotBrandNewCards)
		{
			Dictionary<int, NewCardData> newCardSet = GetNewCardSetReadOnly(location);
			int count = 0;

			var cardSets = newCardSet.Values;
			foreach (var newCardData in cardSets)
			{
				if (newCardData == null)
				{
					continue;
				}

				if (includeBrandNew && newCardData.IsBrandNew)
				{
					count += newCardData.NewCopies;
				}

				if (includeNotBrandNewCards && !newCardData.IsBrandNew)
				{
					count += newCardData.NewCopies;
				}
			}

			return count;
		}

		public Dictionary<int, NewCardData> GetAllNewCardDataForLocation(string location)
		{
			// The dictionary is copied so callers can iterate while records change, but the copy
			// is shallow and its entries refer to the same NewCardData objects.
			return new Dictionary<int, NewCardData>(GetNewCardSetReadOnly(location));
		}

		public void AddNewCardRecord(int cardId, bool isBrandNew, int copies)
		{
			ChannelLogger.LogDebug("INV", () => string.Format("NewCardDataProvider.AddNewCardRecord [cardId: {0}, isBrandNew: {1}, copies: {2}]", cardId, isBrandNew, copies));
			
			// Each reported location gets the same copies and brand-new flag.
			IEnumerable<string> locations = NewCardDataLocationProvider.GetAllCardLocations(cardId);
			foreach (var location in locations)
			{
				AddNewCardRecord(location, cardId, isBrandNew, copies);
			}
		}

		void AddNewCardRecord(string location, int cardId, bool isBrandNew, int copies)
		{
			// Creates the location's set on first use, and the signal fires even when copies is 0.
			var cardSet = GetOrAddNewCardSetForLocation(location);
			AddToRecord(cardSet, cardId, isBrandNew, copies);
			NewCardDataChangedInLocationSignal.Dispatch(location);
		}

		public void DecrementNewCardRecord(int cardId, int copies)
		{
			ChannelLogger.LogDebug("INV", () => string.Format("NewCardDataProvider.DecrementNewCardRecord [cardId: {0}, copies: {1}]", cardId, copies));
			
			IEnumerable<string> locations = NewCardDataLocationProvider.GetAllCardLocations(cardId);
			foreach (var location in locations)
			{
				DecrementNewCardRecord(location, cardId, copies);
			}
		}

		private void DecrementNewCardRecord(string location, int cardId, int copies)
		{
			// Locations without a set are skipped so decrementing never creates empty sets.
			if (!HasCardSetForLocation(location))
			{
				return;
			}

			var cardSet = GetOrAddNewCardSetForLocation(location);
			bool success = RemoveFromRecord(cardSet, cardId, copies);
			// The signal fires only when the card had a record there.
			if (success)
			{
				NewCardDataChangedInLocationSignal.Dispatch(location);
			}
		}

		public void ClearNewCardRecord(string location, int cardId)
		{
			// Unlike decrement, this creates an empty set for an unknown location.
			Dictionary<int,NewCardData> cardSet = GetOrAddNewCardSetForLocation(location);
			
			ChannelLogger.LogDebug("INV", () => string.Format("NewCardDataProvider.ClearNewCardRecord [location: {0}, cardId: {1}] Removed {2} copies",
				location, cardId, cardSet.ContainsKey(cardId) ? cardSet[cardId].NewCopies : 0));

			// No signal when the card had no record.
			bool success = ClearRecord(cardSet, cardId);
			if (success)
			{
				NewCardDataChangedInLocationSignal.Dispatch(location);
			}
		}

		public List<string> GetAllLocationsWithNewCardData()
		{
			var result = new List<string>();
			LocalData localData = LocalDataProvider.GetLocalData();
			
			// A location is listed once if any entry has positive copies; null sets and sets
			// holding only zero or null entries are left out.
			foreach (var kvp in localData.NewCardTracker.NewCardRecords)
			{
				var location = kvp.Key;
				var newCardSet = kvp.Value;
				if (newCardSet == null)
				{
					continue;
				}
				foreach (var entryKVP in newCardSet)
				{
					var newCardData = entryKVP.Value;
					if (newCardData != null && (newCardData.NewCopies > 0))
					{
						result.Add(location);
						break;
					}
				}
			}

			return result;
		}

		public void PersistChanges()
		{
			ChannelLogger.LogDebug("INV", () => "NewCardDataProvider.PersistChanges");
			LocalDataProvider.PersistLocalData();
		}

		public void ClearAll()
		{
			ChannelLogger.LogDebug("INV", () => "NewCardDataProvider.ClearAll");
			
			LocalData localData = LocalDataProvider.GetLocalData();
			// store keys in a separate copy list since you can't modify a collection while iterating
			List<string> locations = new List<string>();
			// Keys are captured before Clear so a signal can still be sent for each former
			// location; nothing is saved here.
			locations.AddRange(localData.NewCardTracker.NewCardRecords.Keys);
			localData.NewCardTracker.NewCardRecords.Clear();
			
			foreach (string location in locations)
			{
				NewCardDataChangedInLocationSignal.Dispatch(location);
			}
		}

		public void ClearLocation(string location)
		{
			// An existing set is emptied but stays as an empty dictionary.
			if (HasCardSetForLocation(location))
			{
				var cardSet = GetOrAddNewCardSetForLocation(location);
				cardSet.Clear();
				NewCardDataChangedInLocationSignal.Dispatch(location);
			}
		}
		
		void AddToRecord(Dictionary<int, NewCardData> recordSet, int cardId, bool isBrandNew, int newCopies)
		{
			NewCardData newCardData;
			if (recordSet.ContainsKey(cardId))
			{
				newCardData = recordSet[cardId];
			}
			else
			{
				newCardData = recordSet[cardId] = new NewCardData();
			}

			// The brand-new flag only turns on, and copies accumulate: a record of (true, 1) plus
			// an add of (false, 2) becomes (true, 3).
			newCardData.IsBrandNew = newCardData.IsBrandNew || isBrandNew;
			newCardData.NewCopies += newCopies;
		}

		bool RemoveFromRecord(Dictionary<int, NewCardData> recordSet, int cardId, int copiesToRemove)
		{
			if (!recordSet.ContainsKey(cardId))
			{
				return false;
			}

			NewCardData newCardData = recordSet[cardId];
			// Example: 2 copies minus 3 leaves -1, so the entry is removed; the method returns
			// true whenever the card had a record.
			newCardData.NewCopies -= copiesToRemove;

			if (newCardData.NewCopies <= 0)
			{
				recordSet.Remove(cardId);
			}
			return true;
		}

		bool ClearRecord(Dictionary<int, NewCardData> cardSet, int cardId)
		{
			// Dictionary.Remove returns false when the id is absent.
			return cardSet.Remove(cardId);
		}

		Dictionary<int, NewCardData> GetNewCardSetReadOnly(string location)
		{
			LocalData localData = LocalDataProvider.GetLocalData();
			// The null check in HasCardSetForLocation keeps a stored null from reaching callers.
			return HasCardSetForLocation(location) ? localData.NewCardTracker.NewCardRecords[location] : EmptyCardSet;
		}

		Dictionary<int, NewCardData> GetOrAddNewCardSetForLocation(string location)
		{
			LocalData localData = LocalDataProvider.GetLocalData();
			if (!HasCardSetForLocation(location))
			{
				// Also replaces a stored null with a fresh set.
				localData.NewCardTracker.NewCardRecords[location] = new Dictionary<int, NewCardData>();
			}

			return localData.NewCardTracker.NewCardRecords[location];
		}

		bool HasCardSetForLocation(string location)
		{
			LocalData localData = LocalDataProvider.GetLocalData();
			return localData.NewCardTracker.NewCardRecords.ContainsKey(location) && localData.NewCardTracker.NewCardRecords[location] != null;
		}
	}
}
