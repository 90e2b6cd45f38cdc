/*
 * Orders card ids so that ids in the new set come before all others, and orders each group with
 * its own comparer; the deck editor uses it to sort the Owned area.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;


namespace BravoNor.DeckEditor
{
	public class SplitNewAndOldDeckEditorCardSorter : IComparer<int>
	{
		private readonly HashSet<int> NewCardIds;
		private readonly IComparer<int> NewCardSorter;
		private readonly IComparer<int> OldCardSorter;

		public SplitNewAndOldDeckEditorCardSorter(IComparer<int> newCardSorter, IComparer<int> oldCardSorter, HashSet<int> newCardIds)
		{
			NewCardSorter = newCardSorter;
			OldCardSorter = oldCardSorter;
			NewCardIds = newCardIds;
		}

		/// <summary>
		/// Example: a is new and b is old, so -1 puts a first; when both are new or both are old,
		/// the comparer for that group decides.
		/// </summary>
		public int Compare(int a, int b)
		{
			bool aIsNew = NewCardIds.Contains(a);
			bool bIsNew = NewCardIds.Contains(b);

			if (aIsNew != bIsNew)
			{
				return aIsNew ? -1 : 1;
			}
			else
			{
				if (aIsNew)
				{
					return NewCardSorter.Compare(a, b);
				}
				else
				{
					return OldCardSorter.Compare(a, b);
				}
			}
		}
	}
}
